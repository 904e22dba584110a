/*
 * Maps a connection output type to the SNIP formula generator for it and configures the result
 * with the SNIP code type, edition data, code-reference resource manager and reference provider.
 * It accepts the most output types of the three factories, adding anchors and base-plate shear to
 * bolts, plates, preloaded bolts, welds and concrete blocks. Every generator except the bolt one
 * is built from the explanations provider alone. The stored providers are reused for each
 * generator, and a new generator is built on every call.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas.HK;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Utils;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using PrideZa.SteelCommon.Translations.CodeReferences;
using System.Resources;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Utils.Utils;
using PrideZa.Connections.Report.Formulas.SNIP;
using SyneLin.ConnectionCalculator;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Formulas
{
	public class CodeObjFactorySNIP : ICodeObjFactory
	{
		/// <summary>
		/// Kept unchanged after construction and not checked for null; every returned generator
		/// receives the same instances.
		/// </summary>
		private ICodeReferenceProvider _codeReferenceProvider;
		private IExplanationsResourceProvider _explanationsResourceProvider;
		private IConnectionChecksResourceProvider _connectionChecksResourceProvider;
		private ICodeEditionData _codeEditionData;

		public CodeObjFactorySNIP(ICodeReferenceProvider codeReferenceProvider, 
			IExplanationsResourceProvider explanationsResourceProvider, 
			IConnectionChecksResourceProvider connectionChecksResourceProvider, 
			ICodeEditionData codeEditionData)
		{
			this._codeReferenceProvider = codeReferenceProvider;
			this._explanationsResourceProvider = explanationsResourceProvider;
			this._connectionChecksResourceProvider = connectionChecksResourceProvider;
			this._codeEditionData = codeEditionData;
		}

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			// Unlike the IS factory, both anchor types build AnchorFormulasSNIP from the
			// explanations provider only, and basePlateShear is accepted by this factory alone.
			// Any value without an arm throws a SwitchExpressionException carrying that value.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.bolt => new BoltFormulasSNIP(this._explanationsResourceProvider, this._connectionChecksResourceProvider),
				ConnOutputType.plate => new PlateFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.preLoadedBolt => new PreBoltFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.weld => new WeldFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.concreteBlock => new ConcreteBlockFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.anchorTypeC => new AnchorFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.anchorTypeS => new AnchorFormulasSNIP(this._explanationsResourceProvider),
				ConnOutputType.basePlateShear => new BasePlateShearFormulasSNIP(this._explanationsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType)
			};
			// The properties are set once after the switch so that all branches share one
			// configuration path. A new arm needs only its constructor call to be configured the
			// same way.
			formulasGenerator.CodeType = SyneLin.WsLibCssService.CodeType.SNIP;
			formulasGenerator.CodeEditionData = this._codeEditionData;
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this._codeReferenceProvider;
			return formulasGenerator;
		}

		/// <inheritdoc/>
		public ResourceManager GetCodeReferenceManager()
		{
			// The same resource manager is returned on every call, and GetFormulasGenerator places
			// it on each generator it builds.
			return CodeReferences.SNIP.ResourceManager;
		}
	}
}
