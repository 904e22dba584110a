using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Formulas.CAN;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas
{
	/// <summary>
	/// Factory for creating objects containing formulas (validation and across check string representations) for CAN code
	/// </summary>
	public class CodeObjFactoryCAN : ICodeObjFactory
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
		/// Gets or sets the connectionChecksResourceProvider
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Gets or sets the codeEditionInfo
		/// </summary>
		private ICodeEditionData codeEditionData;

		/// <summary>
		/// CodeObjFactoryCAN constructor
		/// </summary>
		/// <param name="codeReferenceProvider">code reference provider</param>
		/// <param name="explanationsResourceProvider">explanations resource provider</param>
		public CodeObjFactoryCAN(ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
		{
			this.codeReferenceProvider = codeReferenceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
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
			// The CAN arms list Plate last, but arm order does not matter here because each arm
			// matches a distinct value. Pin and any unlisted type throw.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.Bolt => new BoltFormulasCAN(this.explanationsResourceProvider, this.connectionChecksResourceProvider),
				ConnOutputType.PreloadedBolt => new PreloadedBoltFormulasCAN(this.explanationsResourceProvider),
				ConnOutputType.Anchor or ConnOutputType.AnchorForces => new AnchorFormulasCAN(this.explanationsResourceProvider),
				ConnOutputType.Weld => new WeldFormulasCAN(this.explanationsResourceProvider),
				ConnOutputType.ConcreteBlock => new ConcreteBlockFormulasCAN(this.explanationsResourceProvider),
				ConnOutputType.BasePlateShear => new BasePlateShearFormulasCAN(this.explanationsResourceProvider),
				ConnOutputType.Plate => new PlateFormulasCAN(this.explanationsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType),
			};
			// The code type is set to CAN3_S16_01 on every generator. The code reference manager
			// is always null here, so references come only from the provider.
			formulasGenerator.CodeType = CodeType.CAN3_S16_01;
			formulasGenerator.CodeEditionData = this.codeEditionData;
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
