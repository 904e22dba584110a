/*
 * Creates the formula generator for one connection output type under the Indian code, using the IS
 * formula classes. It then sets the code type, edition data, code-reference resource manager and
 * reference provider on the generator before returning it. Beside the providers the other
 * factories use, it keeps a shared-settings provider that only the anchor generator receives. Each
 * call yields a new generator, while the stored providers are shared between them.
 */
using System.Resources;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas.IS;
using PrideZa.Connections.Report.Utils;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using PrideZa.SteelCommon.Translations.CodeReferences;
using PrideZa.Connections.Report.Providers;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Formulas
{
	public class CodeObjFactoryIND : ICodeObjFactory
	{
		private ICodeReferenceProvider _codeReferenceProvider;
		private IExplanationsResourceProvider _explanationsResourceProvider;
		private IConnectionChecksResourceProvider _connectionChecksResourceProvider;
		/// <summary>
		/// Passed only to AnchorFormulasIS; no other generator built here takes it.
		/// </summary>
		private ISharedSettingsResourceProvider _sharedSettingsResourceProvider;
		private ICodeEditionData _codeEditionData;

		public CodeObjFactoryIND(ICodeReferenceProvider codeReferenceProvider, 
			IExplanationsResourceProvider explanationsResourceProvider, 
			IConnectionChecksResourceProvider connectionChecksResourceProvider, 
			ISharedSettingsResourceProvider sharedSettingsResourceProvider,
			ICodeEditionData codeEditionData)
		{
			this._codeReferenceProvider = codeReferenceProvider;
			this._explanationsResourceProvider = explanationsResourceProvider;
			this._connectionChecksResourceProvider = connectionChecksResourceProvider;
			this._sharedSettingsResourceProvider = sharedSettingsResourceProvider;
			this._codeEditionData = codeEditionData;
		}

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			// anchorTypeC and anchorTypeS build the same AnchorFormulasIS class with identical
			// arguments, so the two requests yield generators configured alike. Types with no arm,
			// such as basePlateShear, throw a SwitchExpressionException holding the value.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.bolt => new BoltFormulasIS(this._explanationsResourceProvider, this._connectionChecksResourceProvider),
				ConnOutputType.plate => new PlateFormulasIS(this._explanationsResourceProvider),
				ConnOutputType.preLoadedBolt => new PreBoltFormulasIS(this._explanationsResourceProvider),
				ConnOutputType.anchorTypeC => new AnchorFormulasIS(this._explanationsResourceProvider, this._sharedSettingsResourceProvider),
				ConnOutputType.anchorTypeS => new AnchorFormulasIS(this._explanationsResourceProvider, this._sharedSettingsResourceProvider),
				ConnOutputType.weld => new WeldFormulasIS(this._explanationsResourceProvider),
				ConnOutputType.concreteBlock => new ConcreteBlockFormulasIS(this._explanationsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType)
			};
			// The code type is IND_EC3, while the reference texts come from the IS resource set
			// returned by GetCodeReferenceManager, so these two differently named settings are
			// paired on every generator.
			formulasGenerator.CodeType = SyneLin.WsLibCssService.CodeType.IND_EC3;
			formulasGenerator.CodeEditionData = this._codeEditionData;
			// Calling GetCodeReferenceManager instead of reading the resource set directly keeps
			// the generator's manager identical to what the public method returns.
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this._codeReferenceProvider;
			return formulasGenerator;
		}

		/// <inheritdoc/>
		public ResourceManager GetCodeReferenceManager()
		{
			return CodeReferences.IS.ResourceManager;
		}
	}
}
