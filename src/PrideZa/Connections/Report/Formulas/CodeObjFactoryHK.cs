/*
 * Builds the report formula generator for one connection output type under the HK code. It picks
 * the HK formula class for that type, then sets the code type, edition data, code-reference
 * resource manager and reference provider on it. The providers given to the constructor are held
 * for the factory's lifetime and shared by every generator it returns.
 */
using System.Resources;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas.HK;
using PrideZa.Connections.Report.Utils;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using PrideZa.SteelCommon.Translations.CodeReferences;
using PrideZa.Connections.Report.Providers;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Formulas
{
	public class CodeObjFactoryHK : ICodeObjFactory
	{
		/// <summary>
		/// Stored as given, with no null check. Each call returns a new generator, but these same
		/// instances are shared by all of them.
		/// </summary>
		private ICodeReferenceProvider _codeReferenceProvider;
		private IExplanationsResourceProvider _explanationsResourceProvider;
		private IConnectionChecksResourceProvider _connectionChecksResourceProvider;
		private ICodeEditionData _codeEditionData;

		public CodeObjFactoryHK(ICodeReferenceProvider codeReferenceProvider,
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
			// Only the bolt generator also receives the connection checks provider. Any type
			// without an arm here, such as anchorTypeC or basePlateShear, throws a
			// SwitchExpressionException carrying the rejected value.
			FormulasGenerator formulasGenerator = connType switch
			{
				ConnOutputType.bolt => new BoltFormulasHK(this._explanationsResourceProvider, this._connectionChecksResourceProvider),
				ConnOutputType.plate => new PlateFormulasHK(this._explanationsResourceProvider),
				ConnOutputType.preLoadedBolt => new PreBoltFormulasHK(this._explanationsResourceProvider),
				ConnOutputType.weld => new WeldFormulasHK(this._explanationsResourceProvider),
				ConnOutputType.concreteBlock => new ConcreteBlockFormulasHK(this._explanationsResourceProvider),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(connType)
			};
			// These properties are assigned after construction, so none of them holds a value from
			// this factory while the generator's constructor runs. For example, weld first builds
			// a WeldFormulasHK and only then marks it as HK.
			formulasGenerator.CodeType = SyneLin.WsLibCssService.CodeType.HK;
			formulasGenerator.CodeEditionData = this._codeEditionData;
			formulasGenerator.CodeReferenceManager = this.GetCodeReferenceManager();
			formulasGenerator.CodeReferenceProvider = this._codeReferenceProvider;
			return formulasGenerator;
		}

		/// <inheritdoc/>
		public ResourceManager GetCodeReferenceManager()
		{
			return CodeReferences.HK.ResourceManager;
		}
	}
}
