using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Formulas.CHN;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas
{
	/// <summary>
	/// Factory for creating objects containing formulas (validation and across check string representations) for CHN GB 50017-2003 code
	/// </summary>
	public class CodeObjFactoryCHN : ICodeObjFactory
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
		/// Gets or sets the SharedSettingsResourceProvider
		/// </summary>
		private ISharedSettingsResourceProvider sharedSettingsResourceProvider;

		/// <summary>
		/// Gets or sets the codeEditionInfo
		/// </summary>
		private ICodeEditionData codeEditionData;

		/// <summary>
		/// CodeObjFactoryCHN constructor
		/// </summary>
		/// <param name="codeReferenceProvider">code reference provider</param>
		/// <param name="explanationsResourceProvider">explanations resource provider</param>
		public CodeObjFactoryCHN(ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISharedSettingsResourceProvider sharedSettingsResourceProvider, ICodeEditionData codeEditionData)
		{
			this.codeReferenceProvider = codeReferenceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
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
			// CHN has no BasePlateShear or Pin generator, so requesting either throws. Only the
			// anchor generator needs the shared settings provider.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.Bolt => new BoltFormulasCHN(this.explanationsResourceProvider, this.connectionChecksResourceProvider),
				ConnOutputType.Plate => new PlateFormulasCHN(this.explanationsResourceProvider),
				ConnOutputType.PreloadedBolt => new PreBoltFormulasCHN(this.explanationsResourceProvider),
				ConnOutputType.Weld => new WeldFormulasCHN(this.explanationsResourceProvider),
				ConnOutputType.ConcreteBlock => new ConcreteBlockFormulasCHN(this.explanationsResourceProvider),
				ConnOutputType.Anchor or ConnOutputType.AnchorForces => new AnchorFormulasCHN(this.explanationsResourceProvider, this.sharedSettingsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType),
			};
			// The code type is set to GB_50017_2003 on every generator, and each one gets the CHN
			// code reference resources.
			formulasGenerator.CodeType = CodeType.GB_50017_2003;
			formulasGenerator.CodeEditionData = this.codeEditionData;
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this.codeReferenceProvider;
			return formulasGenerator;
		}

		/// <summary>
		/// Gets code reference manager
		/// </summary>
		public ResourceManager GetCodeReferenceManager() => PrideZa.SteelCommon.Translations.CodeReferences.CHN.ResourceManager;

	}
}
