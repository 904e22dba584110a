/*
 * Turns already computed bolt check results into HTML report blocks for tension, shear, bearing
 * and combined tension–shear under allowable strength design. Each method builds its own
 * FormulasBlock: a header with a code reference, one or two LaTeX equations comparing the
 * allowable resistance with the acting force, and a "where" list explaining each symbol. It then
 * returns the block's string. Nothing is computed or stored here; values are read from
 * BoltCheckResData and formatted through IFormulaStringUtil. The fire-design flag only changes the
 * equation text and adds a k_b,θ explanation.
 */
using CI;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using System;
using System.Linq;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
	/// <summary>
	/// Has no fields, so calls on one instance do not affect each other and can come in any order.
	/// </summary>
	public class BoltFormulasASD: IBoltFormulasGeneratorAISC
	{
		public BoltFormulasASD()
		{
		}

		/// <summary>
		/// Shows R_n/Ω against the bolt tension F_t, with the nominal stress, gross area and Ω
		/// listed below.
		/// </summary>
		public string GetBoltTensileResistanceFormula( BoltCheckResData ctx, IFormulaStringUtil S )
		{
			// A unity check of 1.0 or less prints "≥" (resistance covers force), otherwise "<".
			// For example, 0.8 gives "≥", exactly 1.0 still gives "≥", and 1.2 gives "<".
			string sign = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel( ">=" ) : FormulasBlock.GetHTMLRel( "<" );
			FormulasBlock fb = new FormulasBlock();

			fb.NewHeader( Resources.Explanations.TensionCheck, S.GetCodeReferenceString( "BoltTension" ) );

			// Only the printed expression gains the k_b,θ factor; the number shown is
			// BoltTensionResistance in both branches.
			if( ctx.FireDesign )
			{
				fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\space \\cdot \\space A_b}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(
					ctx.BoltTensionResistance ), S.ForceUnitStr, sign, "F_t =", S.ToStr( ctx.BoltTensionForce ), S.ForceUnitStr );
			}
			else
			{
				fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(
					ctx.BoltTensionResistance ), S.ForceUnitStr, sign, "F_t =", S.ToStr( ctx.BoltTensionForce ), S.ForceUnitStr );
			}

			// In every method here, all AddNewExplanation calls come before that method's
			// GetExplanations call, and the where heading comes before them.
			fb.NewPlainHtml( Resources.Explanations.Where );
			fb.AddNewExplanation( "F_{nt} =", S.ToStr( ctx.Fnt, ConverterType.ConverterStress ), S.StressUnitStr, S.GetExplanationWithCodeReference( Resources.Explanations.Fnt_AISC, "NominalTensileStress", new[] { Resources.Explanations.Table } ) );
			fb.AddNewExplanation( "A_b =", S.ToStr( ctx.ConnectorGrossArea, ConverterType.ConverterArea ), S.AreaUnitStr, Resources.Explanations.AbGross );
			// Tension and shear both print OmegaTensileShear; bearing and interaction use their
			// own Ω values.
			fb.AddNewExplanation( "\\Omega =", S.ToStr( ctx.OmegaTensileShear ), null, Resources.Explanations.OmegaTS );
			if( ctx.FireDesign )
				fb.AddNewExplanation( "k_{b,\\theta} =", S.ToStr( ctx.kbTheta ), null, Properties.CheckResultDetails.kbTheta );

			fb.GetExplanations();
			fb.NewBlankLine( 1 );
			return fb.GetFormulasBlock();
		}

		/// <summary>
		/// Picks between two layouts. One includes the filler reduction factor r in the equation
		/// and explains how r is obtained. The other omits r entirely.
		/// </summary>
		public string GetBoltShearResistanceFormula( BoltCheckResData ctx, IFormulaStringUtil S )
		{
			string sign = ctx.UnityCheckShear <= 1.0 ? FormulasBlock.GetHTMLRel( ">=" ) : FormulasBlock.GetHTMLRel( "<" );

			FormulasBlock fb = new FormulasBlock();

			fb.NewHeader( Resources.Explanations.ShearCheck, S.GetCodeReferenceString( "BoltShear" ) );

			// Only a factor strictly below 1 counts as a reduction; r = 0.9 takes this branch,
			// while r = 1 uses the plain layout further down.
			if( ctx.ShearReductionFactor < 1 )
			{
				if( ctx.FireDesign )
				{
					fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b \\space \\cdot \\space r}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(
						ctx.BoltShearResistance ), S.ForceUnitStr, sign, "V =", S.ToStr( ctx.BoltShearForce ), S.ForceUnitStr );
				}
				else
				{
					fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b \\space \\cdot \\space r}{\\Omega} =", S.ToStr(
						ctx.BoltShearResistance ), S.ForceUnitStr, sign, "V =", S.ToStr( ctx.BoltShearForce ), S.ForceUnitStr );
				}

				fb.NewPlainHtml( Resources.Explanations.Where );
				fb.AddNewExplanation( "F_{nv} =", S.ToStr( ctx.Fnv, ConverterType.ConverterStress ), S.StressUnitStr, S.GetExplanationWithCodeReference( Resources.Explanations.Fnv, "NominalShearStress", new[] { Resources.Explanations.Table } ) );
				fb.AddNewExplanation( "A_b =", S.ToStr( ctx.ConnectorGrossArea, ConverterType.ConverterArea ), S.AreaUnitStr, Resources.Explanations.AbGross );
				if( ctx.FireDesign )
				{
					fb.AddNewExplanation( "k_{b,\\theta} =", S.ToStr( ctx.kbTheta ), null, Properties.CheckResultDetails.kbTheta );
				}

				// Placeholder text kept when the unit system matches neither case below.
				string formulaR = FormulasBlock.GetNewFormula( "r = NO UNIT" );

				CI.Units.EUnitSystem defaultUnitSystem;
				// The parse result is ignored. On a failed parse the out value is the enum's
				// default, so the placeholder stays unless that default is one of the two systems
				// tested next.
				CI.Units.EUnitSystem.TryParse( SyneLin.WsBase.Properties.SharedAppSettings.Default.DefaultUnitSystem, out defaultUnitSystem );

				if( defaultUnitSystem == CI.Units.EUnitSystem.SteelEu )
				{
					// Formula text only; the printed r is ctx.ShearReductionFactor. As an example
					// of the expression, t_f = 10 gives 1 − 0.0154·4 = 0.938, while t_f = 20 gives
					// 0.784, which is raised to the 0.85 floor.
					formulaR = FormulasBlock.GetNewFormula( "r = \\text{max}( 0.85, 1 - 0.0154 \\cdot (t_f - 6) )" );
				}

				if( defaultUnitSystem == CI.Units.EUnitSystem.SteelUs )
				{
					// Example: t_f = 0.5 gives 1 − 0.4·0.25 = 0.9, while t_f = 1 gives 0.7, which
					// is raised to 0.85.
					formulaR = FormulasBlock.GetNewFormula( "r = \\text{max}( 0.85, 1 - 0.4 \\cdot (t_f - 0.25) )" );
				}

				// Built as a standalone explanation string, not added to fb, so it can be nested
				// inside the r explanation.
				string fillers = FormulasBlock.GetNewExplanation( "t_{f}=", S.ToStr( ctx.FillerPlatesPackTh, ConverterType.ConverterLength ), S.LengthUnitStr, Resources.Explanations.FillersThickness, null, " ", true );
				// Nesting: the referenced explanation text, then a list holding the r formula, and
				// within it a sublist with the filler thickness t_f.
				String reducFactorExp = S.GetExplanationWithCodeReference( Resources.Explanations.FillersReductionFactor, "FillersReductionFactor" ) + FormulasBlock.UlWrapper( formulaR + FormulasBlock.LiWrapper( FormulasBlock.UlWrapper( fillers ) ) );
				fb.AddNewExplanation( "r =", S.ToStr( ctx.ShearReductionFactor ), null, reducFactorExp, true );
				// In this branch Ω is listed after k_b,θ and r, whereas the unreduced branch lists
				// Ω before k_b,θ.
				fb.AddNewExplanation( "\\Omega =", S.ToStr( ctx.OmegaTensileShear ), null, Resources.Explanations.OmegaTS );

				fb.GetExplanations();
				fb.NewBlankLine( 1 );
			}
			else
			{
				// Reached when r ≥ 1: the same equation without r and no filler explanation.
				if( ctx.FireDesign )
				{
					fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(
						ctx.BoltShearResistance ), S.ForceUnitStr, sign, "V =", S.ToStr( ctx.BoltShearForce ), S.ForceUnitStr );
				}
				else
				{
					fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(
						ctx.BoltShearResistance ), S.ForceUnitStr, sign, "V =", S.ToStr( ctx.BoltShearForce ), S.ForceUnitStr );
				}

				fb.NewPlainHtml( Resources.Explanations.Where );
				fb.AddNewExplanation( "F_{nv} =", S.ToStr( ctx.Fnv, ConverterType.ConverterStress ), S.StressUnitStr, S.GetExplanationWithCodeReference( Resources.Explanations.Fnv, "NominalShearStress", new[] { Resources.Explanations.Table } ) );
				fb.AddNewExplanation( "A_b =", S.ToStr( ctx.ConnectorGrossArea, ConverterType.ConverterArea ), S.AreaUnitStr, Resources.Explanations.AbGross );
				fb.AddNewExplanation( "\\Omega =", S.ToStr( ctx.OmegaTensileShear ), null, Resources.Explanations.OmegaTS );
				if( ctx.FireDesign )
				{
					fb.AddNewExplanation( "k_{b,\\theta} =", S.ToStr( ctx.kbTheta ), null, Properties.CheckResultDetails.kbTheta );
				}
				fb.GetExplanations();
				fb.NewBlankLine( 1 );
			}

			return fb.GetFormulasBlock();
		}

		/// <summary>
		/// Prints two equations. The first is symbolic: tear-out against bearing, with both
		/// coefficients inserted as numbers. The second is the allowable value R_n/Ω against the
		/// bearing force.
		/// </summary>
		public string GetBoltBearingResistanceFormula( BoltCheckResData ctx, IFormulaStringUtil S )
		{
			// Uses UnityCheckBearing with the same ≤ 1.0 rule as the other checks.
			string sign = ctx.UnityCheckBearing <= 1.0 ? FormulasBlock.GetHTMLRel( ">=" ) : FormulasBlock.GetHTMLRel( "<" );

			FormulasBlock fb = new FormulasBlock();

			fb.NewHeader( Resources.Explanations.BearCheck, S.GetCodeReferenceString( "BoltBear" ) );

			if( ctx.FireDesign )
			{
				// Value and unit arguments are null on both sides, so this line shows only the two
				// expressions joined by "≤" and no numeric result.
				fb.NewEquation( "R_n = " + S.ToStr( ctx.TearOutCoeff ) + " \\cdot l_c \\cdot t \\cdot F_u \\space \\cdot \\space k_{b,\\theta}",
					null, null, FormulasBlock.GetHTMLRel( "<=" ), S.ToStr( ctx.BearingCoeff ) + " \\cdot d \\cdot t \\cdot F_u \\space \\cdot \\space k_{b,\\theta}",
					null, null );
			}
			else
			{
				fb.NewEquation( "R_n = " + S.ToStr( ctx.TearOutCoeff ) + " \\cdot l_c \\cdot t \\cdot F_u ",
					null, null, FormulasBlock.GetHTMLRel( "<=" ), S.ToStr( ctx.BearingCoeff ) + " \\cdot d \\cdot t \\cdot F_u ",
					null, null );
			}

			// This equation is the same with and without fire design; the fire factor appears only
			// in the first one.
			fb.NewEquation( "\\frac{R_n}{\\Omega} = ", S.ToStr( ctx.BoltBearingResistance ), S.ForceUnitStr, sign, "V =", S.ToStr( ctx.BearingForce ), S.ForceUnitStr );

			fb.NewPlainHtml( Resources.Explanations.Where );
			fb.AddNewExplanation( "l_c =", S.ToStr( ctx.BearingCriticalDist, ConverterType.ConverterLength ), S.LengthUnitStr, Resources.Explanations.TearoutDistAISC );
			fb.AddNewExplanation( "t =", S.ToStr( ctx.BearingPlateThickness, ConverterType.ConverterLength ), S.LengthUnitStr, Resources.Explanations.TearoutPlateThickness );
			fb.AddNewExplanation( "d =", S.ToStr( ctx.ConnectorDiameter, ConverterType.ConverterLength ), S.LengthUnitStr, Resources.Explanations.dBolt );
			fb.AddNewExplanation( "F_u =", S.ToStr( ctx.BearingPlateFu, ConverterType.ConverterStress ), S.StressUnitStr, Resources.Explanations.Fup_AM );
			// Bearing uses OmegaBearing, not the tension/shear Ω.
			fb.AddNewExplanation( "\\Omega =", S.ToStr( ctx.OmegaBearing ), null, Resources.Explanations.OmegaB );

			if( ctx.FireDesign )
			{
				fb.AddNewExplanation( "k_{b,\\theta} =", S.ToStr( ctx.kbTheta ), null, Properties.CheckResultDetails.kbTheta );
			}

			fb.GetExplanations();
			fb.NewBlankLine( 1 );

			return fb.GetFormulasBlock();
		}

		/// <summary>
		/// When an interaction value exists, this prints the reduced tensile resistance F'_nt
		/// against F_t and nests the derivation of F'_nt. Otherwise it prints a message chosen by
		/// the interaction outcome.
		/// </summary>
		public string GetInteractionTensionShearResistanceFormula( BoltCheckResData ctx, IFormulaStringUtil S )
		{
			FormulasBlock fb = new FormulasBlock();

			// An interaction value within 1e-9 of zero is treated as no interaction result; for
			// example, 5e-10 goes to the message branch.
			if( !ctx.InteractionTensionShear.IsZero( 1e-9 ) )
			{
				// The sign here is driven by the interaction value itself rather than a separate
				// unity check.
				string sign = ctx.InteractionTensionShear <= 1.0 ? FormulasBlock.GetHTMLRel( ">=" ) : FormulasBlock.GetHTMLRel( "<" );

				fb.NewHeader( Resources.Explanations.InterCheck, S.GetCodeReferenceString( "BoltInterTensShear" ) );
				fb.NewEquation( "\\frac{R_n}{\\Omega} = \\frac{F'_{nt} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(
					ctx.ResidualTensileResistance ), S.ForceUnitStr, sign, "F_t =", S.ToStr( ctx.BoltTensionForce ), S.ForceUnitStr );
				fb.NewPlainHtml( Resources.Explanations.Where );

				// F_nt_mod
				var formula = ctx.FireDesign ? FormulasBlock.GetNewFormula( "F'_{nt} = " + S.ToStr( 1.3, true ) + " \\cdot F_{nt} \\cdot k_{b,\\theta} - \\frac{f_{rv} \\space \\cdot \\space \\Omega \\space \\cdot \\space F_{nt} \\cdot k_{b,\\theta}}{F_{nv} \\cdot k_{b,\\theta}} \\le F_{nt} \\cdot k_{b,\\theta}", Resources.Explanations.Where.ToLower() ) :
				FormulasBlock.GetNewFormula( "F'_{nt} = " + S.ToStr( 1.3, true ) + " \\cdot F_{nt} - \\frac{f_{rv} \\space \\cdot \\space \\Omega \\space \\cdot \\space F_{nt}}{F_{nv}} \\le F_{nt}", Resources.Explanations.Where.ToLower() );

				// Table values cite the nominal tensile stress table. Otherwise the text shows
				// F_nt as 0.75·F_ub, while the number printed is still ctx.Fnt.
				string Fnt;
				if( ctx.IsFntTableValue )
				{
					Fnt = FormulasBlock.GetNewExplanation( "F_{nt} =", S.ToStr( ctx.Fnt, ConverterType.ConverterStress ), S.StressUnitStr,
						S.GetExplanationWithCodeReference( Resources.Explanations.Fnt_AISC, "NominalTensileStress", new[] { Resources.Explanations.Table } ), null, " ", true );
				}
				else
				{
					Fnt = FormulasBlock.GetNewExplanation( "F_{nt} = " + S.ToStr( 0.75, true ) + "\\cdot F_{ub}", S.ToStr( ctx.Fnt, ConverterType.ConverterStress ),
						S.StressUnitStr, Resources.Explanations.FntCustom, null, " ", true );
				}

				string Fnv;
				if( ctx.IsFnvTableValue )
				{
					Fnv = FormulasBlock.GetNewExplanation( "F_{nv} =", S.ToStr( ctx.Fnv, ConverterType.ConverterStress ), S.StressUnitStr,
						S.GetExplanationWithCodeReference( Resources.Explanations.Fnv, "NominalShearStress", new[] { Resources.Explanations.Table } ), null, " ", true );
				}
				else
				{
					// Custom F_nv text uses 0.45·F_ub when the thread is in the shear plane and
					// 0.563·F_ub when it is not. Both cases use the same explanation resource.
					if( ctx.ShearPlaneThread )
					{
						Fnv = FormulasBlock.GetNewExplanation( "F_{nv} = " + S.ToStr( 0.45, true ) + "\\cdot F_{ub}", S.ToStr( ctx.Fnv, ConverterType.ConverterStress ),
							S.StressUnitStr, Resources.Explanations.FnvCustomThread, null, " ", true );
					}
					else
					{
						Fnv = FormulasBlock.GetNewExplanation( "F_{nv} = " + S.ToStr( 0.563, true ) + "\\cdot F_{ub}", S.ToStr( ctx.Fnv, ConverterType.ConverterStress ),
							S.StressUnitStr, Resources.Explanations.FnvCustomThread, null, " ", true );
					}
				}

				string frv = FormulasBlock.GetNewExplanation( "f_{rv} =", S.ToStr( ctx.Frv, ConverterType.ConverterStress ), S.StressUnitStr,
										Resources.Explanations.frv, null, " ", true );
				// Uses OmegaTensileShearCombined, which is distinct from the Ω printed in the
				// plain tension check.
				string Omega = FormulasBlock.GetNewExplanation( "\\Omega =", S.ToStr( ctx.OmegaTensileShearCombined ), null, Resources.Explanations.OmegaCombo, null, " ", true );

				// Nesting: the F'_nt explanation, then a list with the F'_nt formula, and within
				// it a sublist of F_nt, F_nv, f_rv and Ω in that order.
				String interaction = Resources.Explanations.FntMod + FormulasBlock.UlWrapper( formula + FormulasBlock.LiWrapper( FormulasBlock.UlWrapper(
					Fnt + Fnv + frv + Omega ) ) );

				// The printed F'_nt value is ctx.TensileStressInInteraction; the formula above is
				// only text.
				fb.AddNewExplanation( "F'_{nt} =", S.ToStr( ctx.TensileStressInInteraction, ConverterType.ConverterStress ), S.StressUnitStr, interaction, true );
				fb.AddNewExplanation( "A_b =", S.ToStr( ctx.ConnectorGrossArea, ConverterType.ConverterArea ), S.AreaUnitStr, Resources.Explanations.AbGross );
				if( ctx.FireDesign )
				{
					fb.AddNewExplanation( "k_{b,\\theta} =", S.ToStr( ctx.kbTheta ), null, Properties.CheckResultDetails.kbTheta );
				}
			}
			else
			{
				fb.NewHeader( Resources.Explanations.InterCheck, S.GetCodeReferenceString( "InterCheck" ) );

				// Only CalculationError and NotNeeded add a message; any other outcome leaves just
				// the header and blank lines.
				switch( ctx.InteractionCheckOutcome )
				{
					case CheckOutcome.CalculationError:
						fb.NewPlainHtml( Resources.Explanations.TensionShearCheckFailed, true );
						break;
					case CheckOutcome.NotNeeded:
						fb.NewPlainHtml( Resources.Explanations.TensionShearNoNeed2Check, true );
						break;
				}

				fb.NewBlankLine( 1 );
			}

			// Runs after both branches. In the zero-interaction branch this follows the blank line
			// already added, giving two blank lines in a row.
			fb.GetExplanations();
			fb.NewBlankLine( 1 );

			return fb.GetFormulasBlock();
		}
	}
}
