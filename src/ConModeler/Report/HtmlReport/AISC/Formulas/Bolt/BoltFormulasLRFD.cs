/*
 * Produces the HTML report blocks for the LRFD bolt checks: tension, shear, bearing and the
 * combined tension–shear interaction. Each method reads precomputed values from one
 * BoltCheckResData, builds a fresh FormulasBlock, queues a header, equations and per-symbol
 * explanations, and returns the rendered string. Nothing is stored between calls, so the methods
 * can run in any order. FireDesign switches the tension, shear and bearing equations and the
 * interaction F'_nt formula to k_b,θ variants and adds a k_b,θ explanation. The shear method also
 * branches on the filler reduction factor and on the configured unit system.
 */
using CI;
using CI.Units;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Result;
using SyneLin.WsBase.Properties;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using System;
using CheckResultDetails = ConModeler.Properties.CheckResultDetails;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
	/// <summary>
	/// Provide formulas for report
	/// </summary>
	public class BoltFormulasLRFD : IBoltFormulasGeneratorAISC
	{
		/// <summary>
		/// BoltFormulasLRFD constructor
		/// </summary>
		public BoltFormulasLRFD()
		{
		}

		/// <inheritdoc/>
		public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// A tension unity check of 1.0 or less is shown as resistance >= F_t, anything above
			// as <; for example 0.95 gives >= and 1.01 gives <.
			var symbol = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulas = new FormulasBlock();

			formulas.NewHeader(Explanations.TensionCheck, S.GetCodeReferenceString("BoltTension"));
			// Only the formula text changes with fire design; the printed number is
			// BoltTensionResistance in both branches.
			if (!ctx.FireDesign)
			{
				formulas.NewEquation("\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b =",
				S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceType),
				S.ForceUnitStr, symbol,
				"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceType), S.ForceUnitStr);
			}
			else
			{
				formulas.NewEquation(
				"\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b \\cdot k_{b,\\theta}=",
				S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceType),
				S.ForceUnitStr, symbol,
				"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceType), S.ForceUnitStr);
			}

			formulas.NewPlainHtml(Explanations.Where, htmlTag: "span");
			formulas.AddNewExplanation("F_{nt} =",
				S.ToStr(ctx.Fnt, ConverterType.StressType), S.StressUnitStr,
				S.GetExplanationWithCodeReference(Explanations.Fnt_AISC,
				"NominalTensileStress", Explanations.Table));
			formulas.AddNewExplanation("A_b =",
				S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaType), S.AreaUnitStr,
				Explanations.AbGross);
			formulas.AddNewExplanation("\\phi =",
				S.ToStr(ctx.PhiBoltTensionShear, ConverterType.DefaultType), null,
				Explanations.PhiTS);
			// Mirrors the FireDesign branch above, so k_b,θ is explained only when it appears in
			// the equation.
			if (ctx.FireDesign)
			{
				formulas.AddNewExplanation("k_{b,\\theta} =",
				S.ToStr(ctx.kbTheta, ConverterType.DefaultType), null, CheckResultDetails.kbTheta);
			}
			formulas.GetExplanations();
			formulas.NewBlankLine(1);

			return formulas.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			var symbol = ctx.UnityCheckShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.ShearCheck, S.GetCodeReferenceString("BoltShear"));

			// A factor below 1.0 adds an r term to the equation and an explanation of r with its
			// own nested formula. At exactly 1.0 or above, the plain equation is used.
			if (ctx.ShearReductionFactor < 1.0)
			{
				if (!ctx.FireDesign)
				{
					formulasBlock.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r =",
                        S.ToStr(ctx.BoltShearResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
						"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceType), S.ForceUnitStr);
				}
				else
				{
					formulasBlock.NewEquation(
					"\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r \\cdot k_{b,\\theta}=",
					S.ToStr(ctx.BoltShearResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
					"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceType), S.ForceUnitStr);
				}

				formulasBlock.NewPlainHtml(Explanations.Where, htmlTag: "span");
				formulasBlock.AddNewExplanation("F_{nv} =",
				S.ToStr(ctx.Fnv, ConverterType.StressType), S.StressUnitStr,
				S.GetExplanationWithCodeReference(Explanations.Fnv, "NominalShearStress", Explanations.Table));
				formulasBlock.AddNewExplanation("A_b =",
					S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaType), S.AreaUnitStr,
					Explanations.AbGross);
				formulasBlock.AddNewExplanation("\\phi =",
					S.ToStr(ctx.PhiBoltTensionShear, ConverterType.DefaultType), null,
					Explanations.PhiTS);
				if (ctx.FireDesign)
				{
					formulasBlock.AddNewExplanation("k_{b,\\theta} =",
					S.ToStr(ctx.kbTheta, ConverterType.DefaultType), null, CheckResultDetails.kbTheta);
				}

				// Placeholder text that is kept when the unit system is neither of the two handled
				// below.
				var rExplanation = FormulasBlock.GetNewFormula("r = NO UNIT", null);
				// The parse result is ignored. If the setting matches no EUnitSystem name,
				// guiSolverUnits is left at default(EUnitSystem).
				Enum.TryParse(SharedAppSettings.Default.DefaultUnitSystem, out EUnitSystem guiSolverUnits);
				if (guiSolverUnits == EUnitSystem.METRIC_DOCU_PRAGUE)
				{
					// Metric form of the reduction; for example t_f = 10 gives 1 − 0.0154·4 =
					// 0.938, which is above the 0.85 floor.
					rExplanation = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.0154 \\cdot (t_f - 6) )", null);
				}
				
				if (guiSolverUnits == EUnitSystem.US)
				{
					// US form; for example t_f = 0.5 gives 1 − 0.4·0.25 = 0.90, while t_f = 0.75
					// gives 0.80 and is raised to 0.85.
					rExplanation = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.4 \\cdot (t_f - 0.25) )", null);
				}

				// Built as a standalone string rather than queued, because it is nested under the
				// r formula instead of listed at the top level.
				var filler = FormulasBlock.GetNewExplanation("t_{f}=",
					S.ToStr(ctx.FillerPlatesPackTh, ConverterType.LengthType), S.LengthUnitStr,
					 Explanations.FillersThickness);
				string fillerExplaining = S.GetExplanationWithCodeReference(Explanations.FillersReductionFactor, "FillersReductionFactor");
				// The result nests as follows: the reduction-factor text, then a list holding the
				// r formula, then an item with a sub-list for t_f.
				fillerExplaining += FormulasBlock.UlWrapper(rExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(filler)));

				// The shown value is ShearReductionFactor from the result; the r formula above is
				// descriptive text and is not evaluated here.
				formulasBlock.AddNewExplanation("r =",
					S.ToStr(ctx.ShearReductionFactor, ConverterType.DefaultType), null, fillerExplaining, true);

				formulasBlock.GetExplanations();
				formulasBlock.NewBlankLine(1);
			}
			else
			{
				// Without the reduction, the r term and its explanation are dropped. The fire and
				// non-fire variants otherwise match the reduced branch.
				if (!ctx.FireDesign)
				{
					formulasBlock.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b =",
						S.ToStr(ctx.BoltShearResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
						"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceType), S.ForceUnitStr);
				}
				else
				{
					formulasBlock.NewEquation(
					"\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot k_{b,\\theta}=",
					S.ToStr(ctx.BoltShearResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
					"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceType), S.ForceUnitStr);
				}

				formulasBlock.NewPlainHtml(Explanations.Where, htmlTag: "span");
				formulasBlock.AddNewExplanation("F_{nv} =",
				S.ToStr(ctx.Fnv, ConverterType.StressType), S.StressUnitStr,
				S.GetExplanationWithCodeReference(Explanations.Fnv, "NominalShearStress", Explanations.Table));
				formulasBlock.AddNewExplanation("A_b =",
					S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaType), S.AreaUnitStr,
					Explanations.AbGross);
				formulasBlock.AddNewExplanation("\\phi =",
						S.ToStr(ctx.PhiBoltTensionShear, ConverterType.DefaultType), null,
						Explanations.PhiTS);
				if (ctx.FireDesign)
				{
					formulasBlock.AddNewExplanation("k_{b,\\theta} =",
					S.ToStr(ctx.kbTheta, ConverterType.DefaultType), null, CheckResultDetails.kbTheta);
				}
				formulasBlock.GetExplanations();
				formulasBlock.NewBlankLine(1);
			}

			return formulasBlock.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			var symbol = ctx.UnityCheckBearing <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulas = new FormulasBlock();
			formulas.NewHeader(Explanations.BearCheck, S.GetCodeReferenceString("BoltBear"));
			// The tear-out and bearing coefficients are formatted into the equation text, so the
			// printed constants follow the values the result carries.
			if (!ctx.FireDesign)
			{
				formulas.NewEquation(
				"R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.DefaultType) +" \\cdot l_c \\cdot t \\cdot F_u ",
					null, null,
					FormulasBlock.GetHTMLRel("<="),
					S.ToStr(ctx.BearingCoeff, ConverterType.DefaultType)+ " \\cdot d \\cdot t \\cdot F_u " ,
					null, null);
			}
			else
			{
				formulas.NewEquation(
				"R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.DefaultType) + " \\cdot l_c \\cdot t \\cdot F_u \\cdot k_{b,\\theta}",
					null, null,
					FormulasBlock.GetHTMLRel("<="),
					S.ToStr(ctx.BearingCoeff, ConverterType.DefaultType) + " \\cdot d \\cdot t \\cdot F_u \\cdot k_{b,\\theta}" ,
					null, null);
			}
			// This second line compares the factored bearing resistance with the bearing force.
			// The line above shows only the formula, with no numeric result.
			formulas.NewEquation(
				"\\phi R_n = ",
				S.ToStr(ctx.BoltBearingResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
				"V =", S.ToStr(ctx.BearingForce, ConverterType.ForceType), S.ForceUnitStr);
			formulas.NewPlainHtml(Explanations.Where, htmlTag: "span");
			formulas.AddNewExplanation("l_c =",
				S.ToStr(ctx.BearingCriticalDist, ConverterType.LengthType), S.LengthUnitStr,
				Explanations.TearoutDistAISC);
			formulas.AddNewExplanation("t =",
				S.ToStr(ctx.BearingPlateThickness, ConverterType.LengthType), S.LengthUnitStr,
				Explanations.TearoutPlateThickness);
			formulas.AddNewExplanation("d =",
				S.ToStr(ctx.ConnectorDiameter, ConverterType.LengthType), S.LengthUnitStr,
				Explanations.dBolt);
			formulas.AddNewExplanation("F_u =",
				S.ToStr(ctx.BearingPlateFu, ConverterType.StressType), S.StressUnitStr,
				Explanations.Fup_AM);
			formulas.AddNewExplanation("\\phi =",
				S.ToStr(ctx.PhiBearing, ConverterType.DefaultType), null,
				Explanations.PhiBearingHoles);
			if (ctx.FireDesign)
			{
				formulas.AddNewExplanation("k_{b,\\theta} =",
				S.ToStr(ctx.kbTheta, ConverterType.DefaultType), null, CheckResultDetails.kbTheta);
			}
			formulas.GetExplanations();
			formulas.NewBlankLine(1);

			return formulas.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			FormulasBlock formulas = new FormulasBlock();

			// The detailed interaction formula is shown only when the interaction ratio is
			// non-zero within 1e-9. A zero ratio falls through to the outcome message instead.
			if (!ctx.InteractionTensionShear.IsZero(1e-09))
			{
				// Unlike the other checks, the sign here is chosen from the interaction ratio
				// itself rather than from a unity-check property.
				var symbol = ctx.InteractionTensionShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
				formulas.NewHeader(Explanations.InterCheck, S.GetCodeReferenceString("BoltInterTensShear"));
				// The main equation is the same for fire design; k_b,θ appears only inside the
				// F'_nt formula and the added explanation.
				formulas.NewEquation("\\phi R_n = \\phi \\cdot F'_{nt} \\cdot A_b =",
				S.ToStr(ctx.ResidualTensileResistance, ConverterType.ForceType), S.ForceUnitStr, symbol,
				"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceType), S.ForceUnitStr);
				formulas.NewPlainHtml(Explanations.Where, htmlTag: "span");

				string formulaFnt;
				if (!ctx.FireDesign)
				{
					// The constant 1.3 goes through S.ToStr, so it follows the report's number
					// formatting like the measured values.
					formulaFnt = FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} - \\frac{f_{rv} \\cdot F_{nt}}{\\phi \\cdot F_{nv}} \\le F_{nt}",
					Explanations.Where.ToLower());
				}
				else
				{
					formulaFnt = FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} \\cdot k_{b,\\theta} - \\frac{f_{rv} \\cdot F_{nt} \\cdot k_{b,\\theta}}{\\phi \\cdot F_{nv}\\cdot k_{b,\\theta}} \\le F_{nt}\\cdot k_{b,\\theta}",
					Explanations.Where.ToLower());
				}


				string fnt;
				// For a table value, the code reference is cited. Otherwise F_nt is described as
				// 0.75·F_ub. In both cases the printed number is ctx.Fnt.
				if (ctx.IsFntTableValue)
				{
					fnt = FormulasBlock.GetNewExplanation("F_{nt} =",
					S.ToStr(ctx.Fnt, ConverterType.StressType), S.StressUnitStr,
					S.GetExplanationWithCodeReference(Explanations.Fnt_AISC, "NominalTensileStress", Explanations.Table));
				}
				else
				{
					fnt = FormulasBlock.GetNewExplanation("F_{nt} = " + S.ToStr(0.75, true) + "\\cdot F_{ub}",
					S.ToStr(ctx.Fnt, ConverterType.StressType), S.StressUnitStr,
					Explanations.FntCustom);
				}

				string fnv;
				// Three cases: a table value, threads in the shear plane shown as 0.45·F_ub, or
				// otherwise 0.563·F_ub. In each case the printed number is ctx.Fnv.
				if (ctx.IsFnvTableValue)
				{
					fnv = FormulasBlock.GetNewExplanation("F_{nv} =",
					S.ToStr(ctx.Fnv, ConverterType.StressType), S.StressUnitStr,
					S.GetExplanationWithCodeReference(Explanations.Fnv, "NominalShearStress", Explanations.Table));
				}
				else if (ctx.ShearPlaneThread)
				{
					fnv = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.45, true) + "\\cdot F_{ub}",
					S.ToStr(ctx.Fnv, ConverterType.StressType), S.StressUnitStr,
					Explanations.FnvCustomThread);
				}
				else
				{
					fnv = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.563, true) + "\\cdot F_{ub}",
					S.ToStr(ctx.Fnv, ConverterType.StressType), S.StressUnitStr,
					Explanations.FnvCustomThread);
				}

				string frv = FormulasBlock.GetNewExplanation("f_{rv} =",
					S.ToStr(ctx.Frv, ConverterType.StressType), S.StressUnitStr, Explanations.frv);

				string phiFac = FormulasBlock.GetNewExplanation("\\phi =",
					S.ToStr(ctx.PhiTensileShearCombined, ConverterType.DefaultType), null,
					Explanations.PhiCombo);

				// Assembles the F'_nt explanation from the FntMod text plus a list holding the
				// formula and a sub-list of F_nt, F_nv, f_rv and φ, in that order.
				string explainFnt = Explanations.FntMod + FormulasBlock.UlWrapper(formulaFnt + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fnt + fnv + frv + phiFac)));
				// Residual Tensile Strength
				formulas.AddNewExplanation("F'_{nt} =",
				S.ToStr(ctx.TensileStressInInteraction, ConverterType.StressType), S.StressUnitStr,
				explainFnt, true);

				// Area gross
				formulas.AddNewExplanation("A_b =",
					S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaType), S.AreaUnitStr,
					Explanations.AbGross);

				if (ctx.FireDesign)
				{
					formulas.AddNewExplanation("k_{b,\\theta} =",
					S.ToStr(ctx.kbTheta, ConverterType.DefaultType), null, CheckResultDetails.kbTheta);
				}
			}
			else
			{
				formulas.NewHeader(Explanations.InterCheck, S.GetCodeReferenceString("InterCheck"));
				// Only Failed and Passed produce a message; any other outcome leaves just the
				// header and blank line.
				switch (ctx.InteractionCheckOutcome)
				{
					case CheckOutcome.Failed:
						formulas.NewPlainHtml(Explanations.TensionShearCheckFailed, true, htmlTag: "span");
						break;
					case CheckOutcome.Passed:
						formulas.NewPlainHtml(Explanations.TensionShearNoNeed2Check, true, htmlTag: "span");
						break;
				}
				formulas.NewBlankLine(1);
			}

			// Runs for both branches. In the zero-interaction branch, this adds a second blank
			// line after the one above.
			formulas.GetExplanations();
			formulas.NewBlankLine(1);
			return formulas.GetFormulasBlock();
		}
	}
}
