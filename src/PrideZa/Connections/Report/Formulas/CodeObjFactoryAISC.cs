using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Formulas.AISC;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas
{
	/// <summary>
	/// Factory for creating objects containing formulas (validation and across check string representations) for AISC code
	/// </summary>
	public class CodeObjFactoryAISC : ICodeObjFactory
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
		/// Gets or sets the SharedSettingsResourceProvider
		/// </summary>
		private ISharedSettingsResourceProvider sharedSettingsResourceProvider;

		/// <summary>
		/// Gets or sets the codeEditionInfo
		/// </summary>
		private ICodeEditionData codeEditionData;

		/// <summary>
		/// CodeObjFactoryAISC constructor
		/// </summary>
		/// <param name="codeReferenceProvider">code reference provider</param>
		/// <param name="explanationsResourceProvider">explanations resource provider</param>
		public CodeObjFactoryAISC(ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISharedSettingsResourceProvider sharedSettingsResourceProvider, ICodeEditionData codeEditionData)
		{
			this.codeReferenceProvider = codeReferenceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.sharedSettingsResourceProvider = sharedSettingsResourceProvider;
			this.codeEditionData = codeEditionData;
		}

		/// <summary>
		/// Gets the formulas generator
		/// </summary>
		/// <param name="connType">connection output type </param>
		/// <returns>Output the formulas generator for 'connType' parameter</returns>
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			// Anchor and AnchorForces share one generator. Pin is not supported for AISC and
			// throws. Only the bolt generator receives the connection checks and check result
			// details providers.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.Bolt => new BoltFormulasAISC(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider, this.connectionChecksResourceProvider, this.codeEditionData),
				ConnOutputType.Plate => new PlateFormulasAISC(this.explanationsResourceProvider, this.codeEditionData),
				ConnOutputType.PreloadedBolt => new SlipResistantBoltFormulasAISC(this.explanationsResourceProvider, this.codeEditionData),
				ConnOutputType.Anchor or ConnOutputType.AnchorForces => new AnchorFormulasAISC(this.explanationsResourceProvider, this.sharedSettingsResourceProvider, this.codeEditionData),
				ConnOutputType.Weld => new WeldFormulasAISC(this.explanationsResourceProvider, this.checkResultDetailsResourceProvider, this.codeEditionData),
				ConnOutputType.ConcreteBlock => new ConcreteBlockFormulasAISC(this.explanationsResourceProvider, this.codeEditionData),
				ConnOutputType.BasePlateShear => new BasePlateShearFormulasAISC(this.explanationsResourceProvider, this.codeEditionData),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType),
			};
			// The code type is set to AISC360_10 here, after construction, so the generator
			// constructors cannot rely on it. Every branch gets the same edition data and
			// references.
			formulasGenerator.CodeType = CodeType.AISC360_10;
			formulasGenerator.CodeEditionData = this.codeEditionData;
			// The value set here is always null for AISC, so the generator has only the code
			// reference provider to work with.
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this.codeReferenceProvider;
			return formulasGenerator;
		}

		/// <summary>
		/// Gets code reference manager
		/// </summary>
		public ResourceManager GetCodeReferenceManager() => null;
	}
}
