/*
 * Builds the HTML block that tells the report reader that supplementary reinforcement is taken
 * into account in the concrete cone breakout check. Each public entry point first resolves a code
 * reference for the current check type. One takes a ResourceManager keyed by name and the other
 * takes an ICodeReferenceProvider. Both then hand that reference to the shared private builder,
 * which adds a header and a message body assembled from resource fragments and the force strings
 * passed to the constructor. A check type of None produces an empty string, so nothing is added to
 * the report.
 */
using System.Resources;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace PrideZa.Connections.Report.FormulaHelpers
{
	internal class AnchorageSupplementaryReinforementInfo
	{
		IExplanationsResourceProvider _explanationsResourceProvider;
		/// <summary>
		/// Force values and their unit come in already formatted and are inserted verbatim into the
		/// message, so no number formatting happens in this class.
		/// </summary>
		private readonly string _Nstr;
		private readonly string _Qstr;
		private readonly string _forceUnitStr;
		/// <summary>
		/// Sets which message fragments and which code references appear. None suppresses the whole
		/// block.
		/// </summary>
		private readonly ConeBreakoutCheckType _coneBreakoutCheckType;

		public AnchorageSupplementaryReinforementInfo(string Nstr, string Qstr, string forceUnitStr, ConeBreakoutCheckType coneBreakoutCheckType, IExplanationsResourceProvider explanationsResourceProvider)
		{
			_explanationsResourceProvider = explanationsResourceProvider;
			_Nstr = Nstr;
			_Qstr = Qstr;
			_forceUnitStr = forceUnitStr;
			_coneBreakoutCheckType = coneBreakoutCheckType;
		}

		public string GetInfoFormula(ResourceManager codeReferenceManager)
		{
			string codeReference = GetReference(codeReferenceManager);
			return GetInfoFormula(codeReference);
		}

		public string GetInfoFormula(ICodeReferenceProvider codeReferenceProvider)
		{
			string codeReference = GetReference(codeReferenceProvider);
			return GetInfoFormula(codeReference);
		}

		private string GetInfoFormula(string codeReference)
		{
			// For None, GetReference has already returned an empty string, so returning early here
			// loses nothing.
			if (_coneBreakoutCheckType == ConeBreakoutCheckType.None)
			{
				return string.Empty;
			}

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(_explanationsResourceProvider.GetString("SupReinforcementHeader"), codeReference);

			fb.NewBlankLine();
			fb.NewPlainHtml(GetInfoMessageBody(), false, EquationPart.FirstString, "span");

			// Closes the block with the same GetExplanations, NewBlankLine and GetFormulasBlock
			// sequence that the weld generators use.
			fb.GetExplanations();
			fb.NewBlankLine();

			return fb.GetFormulasBlock();
		}

		private string GetInfoMessageBody()
		{
			// For Both with Nstr "12.5", Qstr "3.0" and unit "kN", the text is Part1 + " 12.5 kN "
			// + Part2 + " 3.0 kN " + Part3 + " " + OnlyCurrentLoadEffectConsidered. The switch has
			// no default, so any other value gets only Part1 and the closing sentence.
			System.Text.StringBuilder message = new System.Text.StringBuilder(_explanationsResourceProvider.GetString("SupReinforcementMsgPart1"));
			switch(_coneBreakoutCheckType)
			{
				case ConeBreakoutCheckType.Shear:
					message.Append($" {_Qstr} {_forceUnitStr} {_explanationsResourceProvider.GetString("SupReinforcementMsgPart3")}");
					break;
				case ConeBreakoutCheckType.Tension:
					message.Append($" {_Nstr} {_forceUnitStr} {_explanationsResourceProvider.GetString("SupReinforcementMsgPart2TensOnly")}");
					break;
				case ConeBreakoutCheckType.Both:
					message.Append($" {_Nstr} {_forceUnitStr} {_explanationsResourceProvider.GetString("SupReinforcementMsgPart2")} {_Qstr} {_forceUnitStr} {_explanationsResourceProvider.GetString("SupReinforcementMsgPart3")}");
					break;
			}
			message.Append($" {_explanationsResourceProvider.GetString("OnlyCurrentLoadEffectConsidered")}");

			return message.ToString();
		}

		/// <summary>
		/// For Both, the tension reference comes first and the shear reference second, joined by ";
		/// ", matching the order of forces in the message body.
		/// </summary>
		private string GetReference(ResourceManager codeReferenceManager)
		{
			string res;
			switch (_coneBreakoutCheckType)
			{
				case ConeBreakoutCheckType.Shear:
					res = codeReferenceManager.GetString("AnchorageSupplementReinforcementShear");
					break;
				case ConeBreakoutCheckType.Tension:
					res = codeReferenceManager.GetString("AnchorageSupplementReinforcementTension");
					break;
				case ConeBreakoutCheckType.Both:
					res = codeReferenceManager.GetString("AnchorageSupplementReinforcementTension") + @"; " + codeReferenceManager.GetString("AnchorageSupplementReinforcementShear");
					break;
				default:
					res = string.Empty;
					break;
			}

			return res;
		}

		/// <summary>
		/// Same mapping as the ResourceManager overload, but it uses typed reference identifiers
		/// instead of resource key names.
		/// </summary>
		private string GetReference(ICodeReferenceProvider codeReferenceProvider)
		{
			string res;
			switch (_coneBreakoutCheckType)
			{
				case ConeBreakoutCheckType.Shear:
					res = codeReferenceProvider.GetConcrete(SteelCommon.PresentationLogic.CodeReferences.ReferenceConcrete.IdeaMrf5Shear_Shear);
					break;
				case ConeBreakoutCheckType.Tension:
					res = codeReferenceProvider.GetConcrete(SteelCommon.PresentationLogic.CodeReferences.ReferenceConcrete.IdeaMrf5Shear_Tension);
					break;
				case ConeBreakoutCheckType.Both:
					res = codeReferenceProvider.GetConcrete(SteelCommon.PresentationLogic.CodeReferences.ReferenceConcrete.IdeaMrf5Shear_Tension) + @"; " + codeReferenceProvider.GetConcrete(SteelCommon.PresentationLogic.CodeReferences.ReferenceConcrete.IdeaMrf5Shear_Shear);
					break;
				default:
					res = string.Empty;
					break;
			}

			return res;
		}
	}
}
