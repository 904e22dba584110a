/*
 * Builds the HTML report section for an AUS bolt check. GetFormulas takes a BoltCheckResData and
 * appends blocks in a fixed order: an optional fire design note, then tension, shear, bearing and
 * tension–shear interaction, then an optional detailing message. It finally places any bending
 * warning ahead of them all. Each private builder fills its own FormulasBlock in the same steps: a
 * header with its code clause, a main equation whose relation symbol comes from a unity check, a
 * "Where" subheader, explanation rows, GetExplanations, and a blank line. The two resource
 * providers, assigned only in the constructor, are the only state the methods share.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.Translations;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.PresentationLogic.Utils;
using PrideZa.Connections.PresentationLogic.Results;
using PrideZa.Connections.Report.FormulaHelpers;

namespace PrideZa.Connections.Report.Formulas.AUS
{
	/// <summary>
	/// FormulasGenerator BoltFormulas for AUS
	/// </summary>
	public class BoltFormulasAUS : FormulasGenerator
	{
		/// <summary>
		/// Supplies every header, the "Where" caption and every explanation row text in this class.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;
		/// <summary>
		/// Read only by GetFailingInfo, for the bolts-in-bending warning.
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// BoltFormulasAUS
		/// </summary>
		public BoltFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// Bolt tension check; the same phi is shared with the shear and interaction checks below.
		/// </summary>
		private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// A fresh block per check keeps rows from one check out of another check's table.
			FormulasBlock resultsBlock = new FormulasBlock();

			// Pairs the localized title with the AUS clause reference shown next to it.
			resultsBlock.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), CodeReferences.AUS.BoltTension);

			//equation
			resultsBlock.NewEquation($"\\phi N_{{tf}} = \\phi \\cdot A_s \\cdot f_{{uf}} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, uc, $"N_{{tf}}^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// Rows appear in the order they are added here, before GetExplanations writes them
			// out.
			resultsBlock.AddNewExplanation(@"A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"f_{uf} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiTS"), noExplWrapper: false, newEquation: true);

			// Must follow every AddNewExplanation call of this block; rows added afterwards would
			// not be listed under this equation.
			resultsBlock.GetExplanations();

			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Only the formula text varies with thread position, bolt strength and reduction factor.
		/// The printed resistance is always ctx.BoltShearResistance, computed elsewhere, so editing
		/// the literals here does not change the number.
		/// </summary>
		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// Like the other checks, the relation reads ">=" while UnityCheckShear is at most 1
			// and "<" above it, stating resistance against force.
			FormulasBlock resultsBlock = new FormulasBlock();
			resultsBlock.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), CodeReferences.AUS.BoltShear);
			// The r_s term appears in the printed formula only when the reduction factor differs
			// from 1, and its explanation row is added under the same condition, so formula and
			// table stay consistent.
			string reductionFactorIfUsed = ctx.ShearReductionFactor != 1 ? " \\cdot r_s " : string.Empty;
			// Threads in the shear plane use the core area A_c, otherwise the shank area A_o.
			string shearArea = ctx.ShearPlaneThread ? "A_c" : "A_o";
			//equation
			if (ctx.ShearPlaneThread && ctx.ConnectorFu >= 8.4e8)
			{
				// The a_v factor is printed only when threads lie in the shear plane and
				// ConnectorFu reaches the 8.4e8 threshold. For example, with ShearPlaneThread
				// true, ConnectorFu = 8.4e8 and r_s = 1, this prints φ·a_v·0.62·f_uf·A_c. With
				// ConnectorFu = 8.3e8 the else branch runs instead.
				resultsBlock.NewEquation($"\\phi V_f = \\phi" + reductionFactorIfUsed + "\\cdot a_{v} \\cdot" + ToStr(0.62, true) + "\\cdot f_{uf} \\cdot " + shearArea + " =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, uc, $"V_f^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			}
			else
			{
				// Threaded bolts below the threshold still use A_c, because shearArea depends only
				// on ShearPlaneThread.
				resultsBlock.NewEquation($"\\phi V_f = \\phi" + reductionFactorIfUsed + "\\cdot" + ToStr(0.62, true) + "\\cdot f_{uf} \\cdot " + shearArea + " =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, uc, $"V_f^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			}

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// f_uf is listed in both branches, since it appears in both formulas.
			resultsBlock.AddNewExplanation(@"f_{uf} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), noExplWrapper: false, newEquation: true);
			// The same condition as the equation branch, so an a_v row appears exactly when a_v is
			// printed.
			if (ctx.ShearPlaneThread && ctx.ConnectorFu >= 8.4e8)
			{
				// a_v is written as the literal text "5 / 6", not formatted from a result value.
				resultsBlock.AddNewExplanation(@"a_{v} =", @"5 / 6", null, explanationsResourceProvider.GetString("AvExplanation"), noExplWrapper: false, newEquation: true);
			}
			// Matches the shearArea symbol: A_c with the core area, otherwise A_o with the gross
			// (shank) area.
			if (ctx.ShearPlaneThread)
			{
				resultsBlock.AddNewExplanation(@"A_c =", ToStr(ctx.ConnectorCoreArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("CoreArea"), noExplWrapper: false, newEquation: true);
			}
			else
			{
				resultsBlock.AddNewExplanation(@"A_o =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("ShankArea"), noExplWrapper: false, newEquation: true);
			}
			// This φ is the same PhiBoltTensionShear shown in the tension block.
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiTS"), noExplWrapper: false, newEquation: true);
			// The exact != 1 test mirrors reductionFactorIfUsed; any value other than exactly 1,
			// such as 0.9999, both prints r_s and lists it.
			if (ctx.ShearReductionFactor != 1)
			{
				resultsBlock.AddNewExplanation(@"r_s =", ToStr(ctx.ShearReductionFactor, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("ShearRedFactor"), noExplWrapper: false, newEquation: true);
			}

			resultsBlock.GetExplanations();
			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Prints the bearing limit in symbolic form first, then the checked resistance against the
		/// bearing force. UnityCheckBearing picks the relation symbol.
		/// </summary>
		private string GetBoltBearingResistanceFormula(BoltCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckBearing <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock resultsBlock = new FormulasBlock();

			// The bearing header uses its own clause reference, separate from tension and shear.
			resultsBlock.NewHeader(explanationsResourceProvider.GetString("BearCheck"), CodeReferences.AUS.BoltBear);

			// This line shows the bearing limit without values: the smaller of 3.2·d_f·t_p·f_up
			// and a_e·t_p·f_up. The checked value follows on the next equation.
			resultsBlock.NewEquation($@"V_b = {ToStr(3.2, true)} \cdot d_f \cdot t_p \cdot f_{{up}} ", null, null, FormulasBlock.GetHTMLRel("<="), $" a_e \\cdot t_p \\cdot f_{{up}} ");
			//equation
			resultsBlock.NewEquation($"\\phi V_b = ", ToStr(ctx.BoltBearingResistance, ConverterType.Force), ForceUnitStr, uc, $"V_b^* = ", ToStr(ctx.BoltBearingForce, ConverterType.Force), ForceUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// d_f and t_p use the thickness unit, while a_e further down uses the length unit.
			resultsBlock.AddNewExplanation(@"d_f =", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr, explanationsResourceProvider.GetString("dBolt"), noExplWrapper: false, newEquation: true);
			// Thickness and strength come from the plate governing tear-out, not necessarily the
			// thinnest plate.
			resultsBlock.AddNewExplanation(@"t_p =", ToStr(ctx.CriticalPlateThicknessTearOut, ConverterType.Length), ThicknessUnitStr, explanationsResourceProvider.GetString("TearoutPlateThickness"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"f_{up} =", ToStr(ctx.CriticalPlateTensileStrengthTearOut, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fup_AUS"), noExplWrapper: false, newEquation: true);
			// a_e is the tear-out distance from the same governing plate.
			resultsBlock.AddNewExplanation(@"a_e =", ToStr(ctx.TearOutDistance, ConverterType.Distance), LengthUnitStr, explanationsResourceProvider.GetString("TearoutDist"), noExplWrapper: false, newEquation: true);
			// The bearing φ is a separate value from the bolt tension/shear φ.
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiBearing, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiBearingHoles"), noExplWrapper: false, newEquation: true);

			resultsBlock.GetExplanations();

			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Interaction is a ratio checked against 1, so the relation reads "&lt;=" when satisfied,
		/// the reverse of the resistance checks, which compare resistance "&gt;=" force.
		/// </summary>
		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			//GetUC
			string uc = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			// The interaction value is dimensionless, so the equation below has no unit on either
			// side and compares against a formatted 1.
			FormulasBlock resultsBlock = new FormulasBlock();

			resultsBlock.NewHeader(explanationsResourceProvider.GetString("InterCheck"), CodeReferences.AUS.BoltInterTensShear);

			//equation
			resultsBlock.NewEquation($"\\left(\\frac{{V_f^*}}{{\\phi \\space V_f}}\\right)^2 + \\left(\\frac{{N_{{tf}}^*}}{{\\phi \\space N_{{tf}}}}\\right)^2 =", ToStr(ctx.InteractionTensionShear, ConverterType.Coefficient), null, uc, null, $"{ToStr(1, true)}", null);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// These rows repeat the forces and resistances already shown in the tension and shear
			// blocks, so the sum can be traced back to them.
			resultsBlock.AddNewExplanation(@"V_f^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("ShearForceDesigned"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"\phi V_r =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("VrLowest"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"N_{tf}^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nf_AUS"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"\phi N_{tf} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NrLowest"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiTS"), noExplWrapper: false, newEquation: true);

			resultsBlock.GetExplanations();
			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}

		/// <inheritdoc />
		public override string GetFormulas(IBaseCheckResData results)
		{
			// Any result of another type, or null, fails the cast and leads to an
			// ArgumentException naming the parameter.
			BoltCheckResData ctx = results as BoltCheckResData;
			if (ctx == null)
			{
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));
			}
			// Collects descriptions in the order they are added; GetHtmlContent joins them into
			// one result.
			TexGenerator calc = new TexGenerator();

			// The fire design note goes first so it precedes all bolt checks in the output.
			if (ctx.FireDesign)
			{
				// Added before any check so the note heads the bolt section.
				calc.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(ctx, this, explanationsResourceProvider));
			}
			// Tension, shear and bearing are added unconditionally, even when a force is zero.
			calc.AddCalculationDescription(GetBoltTensileResistanceFormula(ctx));
			calc.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));
			calc.AddCalculationDescription(GetBoltBearingResistanceFormula(ctx));

			// The interaction block is also always added, whatever the individual unity checks
			// are.
			calc.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(ctx));

			// Detailing messages are added only when detailing fails and bolt detailing data
			// exists, so a failed status with null data produces no message.
			if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
			{
				// The clause reference comes from the inherited InitializeDetailingCodeReference.
				calc.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}

			// Failing info is inserted ahead of the formulas already added, so the bending warning
			// appears at the top even though it is built last.
			InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), calc);

			// Returns the combined HTML after the failing info has been inserted at the front.
			return calc.GetHtmlContent();
		}

		/// <summary>
		/// Returns an empty list when the bolt is not in bending.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			// Holds at most one entry, so a bolt not in bending inserts nothing ahead of the
			// formulas.
			List<string> info = new List<string>();
			if (ctx.IsBoltInBending)
			{
				// The warning text comes from the connection-checks provider, not the explanations
				// provider.
				info.Add(CommonFormulas.GetWarningForBoltsInBending(connectionChecksResourceProvider));
			}
			return info;
		}
	}
}
