using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Formulas.EN;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas
{
	/// <summary>
	/// Factory for creating objects containing formulas (validation and across check string representations) for EN1993-1-8 or EN 1093-1-8
	/// </summary>
	public class CodeObjFactoryEN : ICodeObjFactory
	{
		/// <summary>
		/// Gets or sets the CodeReferenceProvider
		/// </summary>
		private ICodeReferenceProvider codeReferenceProvider;

		/// <summary>
		/// Gets or sets the explanationsResourceProvider
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Gets or sets the checkResultDetailsResourceProvider
		/// </summary>
		private ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider;

		/// <summary>
		/// Gets or sets the connectionChecksResourceProvider
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Gets or sets the codeEditionInfo
		/// </summary>
		private ICodeEditionData codeEditionData;

		/// <summary>
		/// CodeObjFactoryEN constructor
		/// </summary>
		/// <param name="codeReferenceProvider">code reference provider</param>
		/// <param name="explanationsResourceProvider">explanations resource provider</param>
		public CodeObjFactoryEN(ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
		{
			this.codeReferenceProvider = codeReferenceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.codeEditionData = codeEditionData;
		}

		/// <summary>
		/// Gets the formulas generator
		/// </summary>
		/// <param name="connType">connection output type </param>
		/// <returns>Output the formulas generator for 'connType' parameter</returns>
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			// EN is the only factory shown that supports Pin. Bolt, preloaded bolt, weld and pin
			// generators also receive the check result details provider.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.Bolt => new BoltFormulasEN(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider, this.connectionChecksResourceProvider),
				ConnOutputType.Plate => new PlateFormulasEN(this.explanationsResourceProvider),
				ConnOutputType.PreloadedBolt => new PreloadedBoltFormulasEN(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider),
				ConnOutputType.Anchor or ConnOutputType.AnchorForces => new AnchorFormulasEN(this.explanationsResourceProvider),
				ConnOutputType.Weld => new WeldFormulasEN(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider),
				ConnOutputType.ConcreteBlock => new ConcreteBlockFormulasEN(this.explanationsResourceProvider),
				ConnOutputType.BasePlateShear => new BasePlateShearFormulasEN(this.explanationsResourceProvider),
				ConnOutputType.Pin => new PinFormulasEN(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType),
			};
			// The code type is always EN1993_18_2005, even when the outer factory was created for
			// the UK annex, since that annex shares this factory.
			formulasGenerator.CodeType = CodeType.EN1993_18_2005;
			formulasGenerator.CodeEditionData = this.codeEditionData;
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this.codeReferenceProvider;
			return formulasGenerator;
		}

		/// <summary>
		/// Gets code reference manager (none for this code)
		/// </summary>
		public ResourceManager GetCodeReferenceManager() => null;
	}
}
