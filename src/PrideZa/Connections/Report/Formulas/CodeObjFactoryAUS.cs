using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Formulas.AUS;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;

namespace PrideZa.Connections.Report.Formulas
{
	/// <summary>
	/// Factory for creating objects containing formulas (validation and across check string representations) for AUS code
	/// </summary>
	public class CodeObjFactoryAUS : ICodeObjFactory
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
		/// CodeObjFactoryAUS constructor
		/// </summary>
		/// <param name="codeReferenceProvider">code reference provider</param>
		/// <param name="explanationsResourceProvider">explanations resource provider</param>
		public CodeObjFactoryAUS(ICodeReferenceProvider codeReferenceProvider, IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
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
			// AUS generators receive only the providers listed here. Edition data reaches them
			// solely through the property assignment below. Pin throws, as does any other unlisted
			// type.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.Bolt => new BoltFormulasAUS(this.explanationsResourceProvider, this.connectionChecksResourceProvider),
				ConnOutputType.Plate => new PlateFormulasAUS(this.explanationsResourceProvider),
				ConnOutputType.PreloadedBolt => new PreBoltFormulasAUS(this.explanationsResourceProvider),
				ConnOutputType.Anchor or ConnOutputType.AnchorForces => new AnchorFormulasAUS(this.explanationsResourceProvider),
				ConnOutputType.Weld => new WeldFormulasAUS(this.explanationsResourceProvider),
				ConnOutputType.ConcreteBlock => new ConcreteBlockFormulasAUS(this.explanationsResourceProvider),
				ConnOutputType.BasePlateShear => new BasePlateShearFormulasAUS(this.explanationsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType),
			};
			// Each generator is stamped with AS4100 and the shared references after it is built. A
			// generator added here without these assignments would lack code references.
			formulasGenerator.CodeType = CodeType.AS4100;
			formulasGenerator.CodeEditionData = this.codeEditionData;
			// AUS is one of the codes with its own code reference resources, so the value set here
			// is not null.
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this.codeReferenceProvider;
			return formulasGenerator;
		}

		/// <summary>
		/// Gets code reference manager
		/// </summary>
		public ResourceManager GetCodeReferenceManager() => PrideZa.SteelCommon.Translations.CodeReferences.AUS.ResourceManager;
	}
}
