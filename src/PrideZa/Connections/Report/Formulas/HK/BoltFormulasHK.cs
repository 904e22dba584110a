/*
 * Builds the HTML report section for one HK bolt check from a BoltCheckResData result. GetFormulas
 * checks the result type, then calls five private builders in a fixed order: tension, shear, bolt
 * bearing, connected-part bearing and tension-shear interaction. Each builder fills its own
 * FormulasBlock and returns the finished string to one shared TexGenerator. Around them, a
 * fire-design note can come first, a detailing message can come last, and warnings from
 * GetFailingInfo are handed over once all sections exist. The builders only display resistances,
 * forces and ratios already stored on the result; none of them recalculates a check.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections.Generic;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.HK
{
	public class BoltFormulasHK : FormulasGenerator
	{
		/// <summary>
		/// Supplies the localized header, label and explanation texts that every builder looks up
		/// by key.
		/// </summary>
		private readonly IExplanationsResourceProvider explanationsResourceProvider;
		/// <summary>
		/// Read only in GetFailingInfo, to build the bolts-in-bending warning.
		/// </summary>
		private readonly IConnectionChecksResourceProvider _connectionChecksResourceProvider;

		public BoltFormulasHK(IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// Each builder follows the same sequence: header with code reference, main equation, the
		/// "Where" line, explanation rows, GetExplanations, a blank line, then GetFormulasBlock for
		/// the HTML string.
		/// </summary>
		private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
		{
			// The sign points from resistance to force, so a pass reads resistance ≥ force. For
			// example, P_t = 100 kN with F_tot = 80 kN gives unity 0.8 and prints "≥", while F_tot
			// = 120 kN gives 1.2 and prints "<". Exactly 1 still counts as a pass.
			string degreeOfUtilChar = (ctx.UnityCheckTension <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), CodeReferences.HK.BoltTension);

			// The printed resistance is the stored BoltTensionResistance; the A_s and p_t rows
			// below document its inputs but are not multiplied here.
			formulasBlock.NewEquation("P_t = A_s \\cdot p_t =",
				ToStr(ctx.BoltTensionResistance, ConverterType.Force),
				ForceUnitStr,
				degreeOfUtilChar,
				"F_{tot} =",
				ToStr(ctx.BoltTensionForce, ConverterType.Force),
				ForceUnitStr);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			formulasBlock.AddNewExplanation(
				"A_s =",
				ToStr(ctx.ConnectorTensileArea, ConverterType.Area),
				AreaUnitStr,
				explanationsResourceProvider.GetString("TensStressArea"));

			formulasBlock.AddNewExplanation(
				"p_t =",
				ToStr(ctx.Pt_HK, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("TensStrength"));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			// Same pass rule as the tension block, driven by UnityCheckShear.
			string degreeOfUtilChar = (ctx.UnityCheckShear <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), CodeReferences.HK.BoltShear);

			// SHEARAREA and BETAP are placeholder tokens in the equation text. Both branches below
			// replace each token with ReplaceSubstring, so every path removes them before the
			// block is returned.
			formulasBlock.NewEquation("P_s = SHEARAREA \\cdot p_s BETAP =",
				ToStr(ctx.BoltShearResistance, ConverterType.Force),
				ForceUnitStr,
				degreeOfUtilChar,
				"F_s =",
				ToStr(ctx.BoltShearForce, ConverterType.Force),
				ForceUnitStr);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// When the shear plane crosses the thread, the tensile stress area is shown and
			// labelled A_t. Otherwise the gross area is shown under the A_s label.
			if (ctx.ShearPlaneThread)
			{
				formulasBlock.ReplaceSubstring("SHEARAREA", "A_t");
				formulasBlock.AddNewExplanation(
					"A_t =",
					ToStr(ctx.ConnectorTensileArea, ConverterType.Area),
					AreaUnitStr,
					explanationsResourceProvider.GetString("At_HK"));
			}
			else
			{
				formulasBlock.ReplaceSubstring("SHEARAREA", "A_s");
				formulasBlock.AddNewExplanation(
					"A_s =",
					ToStr(ctx.ConnectorGrossArea, ConverterType.Area),
					AreaUnitStr,
					explanationsResourceProvider.GetString("As_HK"));
			}

			formulasBlock.AddNewExplanation(
				"p_s =",
				ToStr(ctx.Ps_HK, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("DesignShearStrength"));

			// A NaN BetaPacking means no packing factor applies, and the else branch removes the
			// BETAP token so the equation ends at p_s.
			if (!double.IsNaN(ctx.BetaPacking))
			{
				// The β_p definition becomes a sub-formula inside its own explanation row, with d
				// and t_pa listed beneath it. For example, d = 20 mm and t_pa = 10 mm give 180 /
				// (160 + 30) ≈ 0.947.
				string formula = FormulasBlock.GetNewFormula(@"\beta_p = \dfrac{9 \, d}{8 \, d + 3 \, t_{pa}}", $"{explanationsResourceProvider.GetString("Where").ToLower()}");

				string explanationD = FormulasBlock.GetNewExplanation(
					"d =",
					ToStr(ctx.ConnectorDiameter, ConverterType.Thickness),
					ThicknessUnitStr,
					explanationsResourceProvider.GetString("dNom"),
					handleUI: true);

				string explanationtpa = FormulasBlock.GetNewExplanation(
					"t_{pa} =",
					ToStr(ctx.FillerPlatesPackTh, ConverterType.Thickness),
					ThicknessUnitStr,
					explanationsResourceProvider.GetString("tPa_HK"),
					handleUI: true);

				// The nested content is the localized heading text, then the formula, then an
				// inner list holding the d and t_pa rows.
				var content = explanationsResourceProvider.GetString("betaP_HK") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanationD + explanationtpa)));
				formulasBlock.AddNewExplanation(
					"\\beta_p =",
					ToStr(ctx.BetaPacking, ConverterType.Ratio),
					explanation: content,
					handleUI: true,
					isDisplayBlock: true,
					additionalTag: false);
				// Multiplies p_s by β_p in the main equation only on this branch, matching the row
				// just added.
				formulasBlock.ReplaceSubstring("BETAP", @"\cdot \beta_p");
			}
			else
			{
				formulasBlock.ReplaceSubstring("BETAP", string.Empty);
			}

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltBearingResistanceFormula(BoltCheckResData ctx)
		{
			// Same pass rule, driven by UnityCheckBearing_Bolt; the plate thickness shown is the
			// critical one stored for bolt bearing.
			string degreeOfUtilChar = (ctx.UnityCheckBearing_Bolt <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("BearCheck_Bolt"), CodeReferences.HK.BearBolt);

			formulasBlock.NewEquation(@"P_{bb} = d \cdot t_p \cdot p_{bb} =",
				ToStr(ctx.BearingResistance_Bolt, ConverterType.Force),
				ForceUnitStr,
				degreeOfUtilChar,
				"F_b =",
				ToStr(ctx.BearingForce_Bolt, ConverterType.Force),
				ForceUnitStr);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			formulasBlock.AddNewExplanation(
				"d =",
				ToStr(ctx.ConnectorDiameter, ConverterType.Thickness),
				ThicknessUnitStr,
				explanationsResourceProvider.GetString("NomDiamBolt"));

			formulasBlock.AddNewExplanation(
				"t_p =",
				ToStr(ctx.CriticalPlateThickness_Bolt, ConverterType.Thickness),
				ThicknessUnitStr,
				explanationsResourceProvider.GetString("ThConPlate"));

			formulasBlock.AddNewExplanation(
				"p_{bb} =",
				ToStr(ctx.Pbb_HK, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("BearStrengthBolt"));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		private string ConPartsBearingResistanceFormula(BoltCheckResData ctx)
		{
			// The pass rule uses UnityCheckBearing_ConParts, but the force printed below is the
			// same BearingForce_Bolt as in the bolt bearing block.
			string degreeOfUtilChar = (ctx.UnityCheckBearing_ConParts <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("BearCheck_ConParts"), CodeReferences.HK.BearConParts);

			// The minimum of three expressions is only typeset, with coefficients 0.5, 1.5 and 2.0
			// passed through ToStr so they follow the report's number format. The value printed
			// after it is the stored BearingResistance_ConParts.
			formulasBlock.NewEquation(@"P_{bs} = \text{min} \begin{Bmatrix} k_{bs} \cdot d \cdot t_p \cdot p_{bs} \\" +
				ToStr(0.5, true) + @"\cdot k_{bs} \cdot e \cdot t \cdot p_{bs} \\" +
				ToStr(1.5, true) + @"\cdot l_c \cdot t_p \cdot U_s \le" +
				ToStr(2.0) + @"\cdot d \cdot t_p \cdot U_b \end{Bmatrix} =",
				ToStr(ctx.BearingResistance_ConParts, ConverterType.Force),
				ForceUnitStr,
				degreeOfUtilChar,
				"F_b =",
				ToStr(ctx.BearingForce_Bolt, ConverterType.Force),
				ForceUnitStr);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// k_bs is a dimensionless ratio, so it gets no unit string.
			formulasBlock.AddNewExplanation(
				"k_{bs} =",
				ToStr(ctx.BoltHoleBearResRedFactor, ConverterType.Ratio),
				explanation: explanationsResourceProvider.GetString("HoleCoeff"));

			formulasBlock.AddNewExplanation(
				"d =",
				ToStr(ctx.ConnectorDiameter, ConverterType.Thickness),
				ThicknessUnitStr,
				explanationsResourceProvider.GetString("NomDiamBolt"));

			formulasBlock.AddNewExplanation(
				"t_p =",
				ToStr(ctx.CriticalPlateThickness_Bolt, ConverterType.Thickness),
				ThicknessUnitStr,
				explanationsResourceProvider.GetString("ThConPlate"));

			formulasBlock.AddNewExplanation(
				"p_{bs} =",
				ToStr(ctx.CriticalPlateBearingStrength_ConParts, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("BearStrengthConParts"));

			formulasBlock.AddNewExplanation(
				"e =",
				ToStr(ctx.BoltMinEdgeDist, ConverterType.Length),
				LengthUnitStr,
				explanationsResourceProvider.GetString("EdgeDist"));

			formulasBlock.AddNewExplanation(
				"l_c =",
				ToStr(ctx.BoltMinInterDist, ConverterType.Length),
				LengthUnitStr,
				explanationsResourceProvider.GetString("InterDist"));

			formulasBlock.AddNewExplanation(
				"U_s =",
				ToStr(ctx.CriticalPlateTensileStrength, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("MinTensStrengthConPlate"));

			formulasBlock.AddNewExplanation(
				"Y_s =",
				ToStr(ctx.CriticalPlateYieldStrength, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("CharYieldStrengthConPlate"));

			formulasBlock.AddNewExplanation(
				"U_b =",
				ToStr(ctx.ConnectorFu, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("SpecMinTensStrengthBolt"));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			// Here the computed ratio is on the left, so a pass prints "≤". For example, a ratio
			// of 0.9 prints "0.9 ≤ 1.0", and 1.1 prints "1.1 > 1.0".
			string degreeOfUtilChar = (ctx.InteractionTensionShear <= 1) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InterCheck"), CodeReferences.HK.BoltInterTensShear);

			// The null arguments leave the ratio and the 1.0 limit without units and the right
			// side without a label.
			formulasBlock.NewEquation(@"\frac{F_s}{" + ToStr(1.4, true) + @"\cdot P_s} + \frac{F_{tot}}{" + ToStr(1.4, true) + @"\cdot P_t} =",
				ToStr(ctx.InteractionTensionShear, ConverterType.Ratio),
				null,
				degreeOfUtilChar,
				null,
				ToStr(1.0, true),
				null);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			formulasBlock.AddNewExplanation(
				"F_s =",
				ToStr(ctx.BoltShearForce, ConverterType.Force),
				ForceUnitStr,
				explanationsResourceProvider.GetString("ShearForceBolt"));

			formulasBlock.AddNewExplanation(
				"P_s =",
				ToStr(ctx.BoltShearResistance, ConverterType.Force),
				ForceUnitStr,
				explanationsResourceProvider.GetString("ShearResBolt"));

			formulasBlock.AddNewExplanation(
				"F_{tot} =",
				ToStr(ctx.BoltTensionForce, ConverterType.Force),
				ForceUnitStr,
				explanationsResourceProvider.GetString("TotApliedTens"));

			formulasBlock.AddNewExplanation(
				"P_t =",
				ToStr(ctx.BoltTensionResistance, ConverterType.Force),
				ForceUnitStr,
				explanationsResourceProvider.GetString("TensileResBolt"));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			// Any other result type, or null, fails the pattern match and throws
			// ArgumentException.
			if (!(results is BoltCheckResData ctx))
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));

			var htmlFormulasBuilder = new TexGenerator();

			// The fire note is added before any formula block, so it heads the section.
			if (ctx.FireDesign)
			{
				htmlFormulasBuilder.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(ctx, this, explanationsResourceProvider));
			}
			// These five calls fix the order of blocks in the report, and each block is emitted
			// whether its check passes or fails.
			htmlFormulasBuilder.AddCalculationDescription(GetBoltTensileResistanceFormula(ctx));
			htmlFormulasBuilder.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));
			htmlFormulasBuilder.AddCalculationDescription(GetBoltBearingResistanceFormula(ctx));
			htmlFormulasBuilder.AddCalculationDescription(ConPartsBearingResistanceFormula(ctx));
			htmlFormulasBuilder.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(ctx));

			// The detailing message is appended only when detailing failed and a detailing check
			// list exists; a failed status with null DetailingChecksBolt adds nothing.
			if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
			{
				htmlFormulasBuilder.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}

			// Runs after every section has been added and passes the warning list, which can be
			// empty, together with the builder.
			InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), htmlFormulasBuilder);

			return htmlFormulasBuilder.GetHtmlContent();
		}

		/// <summary>
		/// Returns an empty list unless the bolt is in bending; in that case it holds the single
		/// bending warning.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			var failingInfo = new List<string>();
			if (ctx.IsBoltInBending)
			{
				failingInfo.Add(CommonFormulas.GetWarningForBoltsInBending(_connectionChecksResourceProvider));
			}
			return failingInfo;
		}
	}
}
