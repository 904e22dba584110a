using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using CI.Analysis;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	internal class ShearCheckEN1993
	{
		#region Enum
		/// <summary>
		/// Chooses whether CalcReducedWpl reduces each plastic modulus with one rho factor or
		/// applies both rho factors in a single reduction.
		/// </summary>
		internal enum CalculationMode
        {
			SeparateCalculation,
			UseBothRhoTogether
        }
		#endregion

		#region Properties
		/// <summary>
		/// Scales VplTRdy and VplTRdz; left at its default of 0, both resistances become zero and
		/// any nonzero force gives a huge utilisation.
		/// </summary>
		public double ReductionFactorFromTorsion { get; set; }
		public double VplRdy { get; set; }
		public double VfitRdy { get; set; }
		public double VplTRdy { get; set; }
		public double Avy { get; set; }
		public double VplRdz { get; set; }
		public double VfitRdz { get; set; }
		public double VplTRdz { get; set; }
		public double Avz { get; set; }
		/// <summary>
		/// Set to -1 when the matching force counts as zero, otherwise |Q| divided by the
		/// torsion-reduced resistance.
		/// </summary>
		public double UCy { get; set; }
		public double UCz { get; set; }
		public double tw { get; set; }
		public double hw { get; set; }
		public bool ShearBucklingOccures { get; set; }

		public double WplYred { get; private set; }
		public double WplZred { get; private set; }
		/// <summary>
		/// Absolute tolerance: a shear force of magnitude up to 1.0 is treated as zero and gives a
		/// utilisation of -1.
		/// </summary>
		private const double FORCE_PRECISION = 1.0;
		#endregion

		private BasicSteelCheckData checkData;
		private double hwtwRatio;
		public double HwTwRatio
		{
			get
			{
				return hwtwRatio;
			}
		}
		private double eta;
		public double Eta
		{
			get
			{
				return eta;
			}
		}
		private double epsilon;

		/// <summary>
		/// kyfiWeb multiplies fy in both the fire resistances and epsilon; in normal design,
		/// VfitRdy and VfitRdz are not updated.
		/// </summary>
		public void DoCheck(BasicSteelCheckData checkdata, IInternalForce forces, ICrossSection css, bool fireDesign, double kyfiWeb)
		{
			var css_char = css.CssCharact;
			checkData = checkdata;

			// for shear Y: web's area
			Avy = css_char.Av1;
			// for shear Z: web's area
			Avz = css_char.Av2;

			// Must precede CheckBckLimit, whose slenderness limit divides epsilon by eta.
			CalcEta();
			CalcEpsilon(fireDesign, kyfiWeb);
			ShearBucklingOccures = this.CheckBckLimit(css);

			// shear resistance in the y-direction
			this.VplRdy = this.Avy * (checkData.fy / Math.Sqrt(3.0)) / checkData.GammaM0;

			if (fireDesign)
			{
				this.VfitRdy = this.Avy * (kyfiWeb * checkData.fy / Math.Sqrt(3.0)) / checkData.FireDesignData.GammaMfi;
				this.VplTRdy = this.VfitRdy * this.ReductionFactorFromTorsion;

			}
			else
			{
				this.VplTRdy = this.VplRdy * this.ReductionFactorFromTorsion;
			}

			if (CI.Extension.IsEqual(forces.Qy, 0, FORCE_PRECISION))
			{
				this.UCy = -1;
			}
			else
			{
				// Math.Max avoids dividing by zero; for example Qy = 50000 and VplTRdy = 200000
				// give UCy = 0.25.
				this.UCy = Math.Abs(forces.Qy) / Math.Max(VplTRdy, 1e-10);
			}


			// for shear Z: web's area - if section is I-Sec and UCy <= 0.8 
			//      we want to use area of all verticla sheares for bettrer precision
			if (css.CrossSectionType == CrossSectionType.I && CI.Extension.IsLesserOrEqual(UCy, 0.8, 1e-10))
            {
				// Uses the hw and tw just set by CheckBckLimit; for example hw = 0.4, tw = 0.008
				// and eta = 1.2 give 0.00384, which replaces Av2 only if it is larger.
				Avz = Math.Max(Avz, hw * tw * this.Eta);
			}

			// shear resistance in the z-direction
			this.VplRdz = this.Avz * (checkData.fy / Math.Sqrt(3.0)) / checkData.GammaM0;
			if (fireDesign)
			{
				this.VfitRdz = this.Avz * (kyfiWeb * checkData.fy / Math.Sqrt(3.0)) / checkData.FireDesignData.GammaMfi;
				VplTRdz = VfitRdz * ReductionFactorFromTorsion;
			}
			else
			{
				VplTRdz = VplRdz * ReductionFactorFromTorsion;
			}

			if (CI.Extension.IsEqual(forces.Qz, 0, FORCE_PRECISION))
			{
				this.UCz = -1;
			}
			else
			{
				this.UCz = Math.Abs(forces.Qz) / Math.Max(VplTRdz, 1e-10);
			}
		}

		/// <summary>
		/// In SeparateCalculation mode, WplYred comes from a reduction with rhoZ alone and WplZred
		/// from one with rhoY alone, and the other output of each call is discarded; otherwise both
		/// rhos act together.
		/// </summary>
		public void CalcReducedWpl(ICrossSection css, double rhoY, double rhoZ, ShearCheckEN1993.CalculationMode mode)
        {
			if (mode == CalculationMode.SeparateCalculation)
			{
				WplForShearReduction.GetReducedWpl(css, 0, rhoZ, out var wply_YZ, out var wplz_YZ);
				WplForShearReduction.GetReducedWpl(css, rhoY, 0, out var wply_ZY, out var wplz_ZY);

				this.WplYred = wply_YZ;
				this.WplZred = wplz_ZY;
			}
			else
			{
				WplForShearReduction.GetReducedWpl(css, rhoY, rhoZ, out var wply, out var wplz);

				this.WplYred = wply;
				this.WplZred = wplz;
			}
		}



		/// <summary>
		/// Sets hw and tw from the section geometry for each type and returns true when hw/tw
		/// exceeds 72·epsilon/eta.
		/// </summary>
		private bool CheckBckLimit(ICrossSection css)
		{
			var type = css.CrossSectionType;
			switch (type)
			{
				case CrossSectionType.I:
				case CrossSectionType.WI:
				case CrossSectionType.GFRPPultruded:
					var csIrec = css.Components.Items[0].Geometry as CssSteelShapeIrec;
					hw = csIrec.Height - 2 * csIrec.FlangeThickness;
					tw = csIrec.WebThickness;
					break;

				case CrossSectionType.C:
				case CrossSectionType.WU:
				case CrossSectionType.WChS:
				case CrossSectionType.WRS:
					var csCha = css.Components.Items[0].Geometry as CssSteelChannel;
					hw = csCha.Depth - 2 * csCha.Tf;
					tw = csCha.Tw;
					break;

				case CrossSectionType.SHS:
					var csShs = css.Components.Items[0].Geometry as CssSteelRectangularHollow;
					hw = csShs.Depth - csShs.OuterRadius * 2;
					tw = csShs.Thickness;
					break;

				case CrossSectionType.RS:
					hw = 1.0;
					tw = 1.0;
					break;

				case CrossSectionType.T:
					var csT = css.Components.Items[0].Geometry as CssSteelShapeTrec;
					hw = csT.Height - csT.Tf;
					tw = csT.Tw;
					break;

				case CrossSectionType.L:
				case CrossSectionType.WCh:
				case CrossSectionType.WRHS:
				case CrossSectionType.WL:
				case CrossSectionType.USER_L:
					var csL = css.Components.Items[0].Geometry as CssSteelAngle;
					hw = csL.Depth - csL.Thickness;
					tw = csL.Thickness;
					break;

				case CrossSectionType.db:
					var csdb = css.Components.Items[0].Geometry as CssSteelAngle;
					hw = 2 * (csdb.Depth - csdb.Thickness);
					tw = csdb.Thickness;
					break;

				case CrossSectionType.WArmco:
					var csArm = css.Components.Items[0].Geometry as CssSteelChannel;
					hw = csArm.Depth - 2 * csArm.Tw;
					tw = csArm.Tw;
					break;
				case CrossSectionType.USER_I:
					var csI = css.Components.Items[0].Geometry as CssSteelShapeIrec;
					hw = csI.Height - 2 * csI.FlangeThickness;
					tw = csI.WebThickness;
					break;
				case CrossSectionType.USER_C:
					var csUC = css.Components.Items[0].Geometry as CssSteelChannel;
					hw = csUC.Depth - 2 * csUC.Tw;
					tw = csUC.Tw;
					break;
				case CrossSectionType.Box_Fl:
					// If a flange panel between the webs is more slender than the web, that
					// panel's WebDistance and flange thickness replace hw and tw. For example, a
					// web ratio of 50 and an upper flange ratio of 60 make the upper flange the
					// governing panel.
					var csBfl = css as CrossSectionBoxFl;
					hw = csBfl.WebHeight;
					tw = csBfl.WebThickness;
					var ratio = hw / tw;
					// web is not more thin than UFL
					if (ratio < csBfl.WebDistance / csBfl.UpperFlangeThickness)
					{
						hw = csBfl.WebDistance;
						tw = csBfl.UpperFlangeThickness;
						ratio = hw / tw;
					}
					// web is not more thin than BFL
					if (ratio < csBfl.WebDistance / csBfl.BottomFlangeThickness)
					{
						hw = csBfl.WebDistance;
						tw = csBfl.BottomFlangeThickness;
					}
					break;
				case CrossSectionType.Box_Web:
					// Follows the same rule as Box_Fl, but BottomFlangeWidth is the panel width
					// for both flanges.
					var csBw = css as CrossSectionBoxWeb;
					hw = csBw.FlangeDistance;
					tw = csBw.WebThickness;
					var ratio_bw = hw / tw;
					// web is not more thin than UFL
					if (ratio_bw < csBw.BottomFlangeWidth / csBw.UpperFlangeThickness)
					{
						hw = csBw.BottomFlangeWidth;
						tw = csBw.UpperFlangeThickness;
						ratio_bw = hw / tw;
					}
					// web is not more thin than BFL
					if (ratio_bw < csBw.BottomFlangeWidth / csBw.BottomFlangeThickness)
					{
						hw = csBw.BottomFlangeWidth;
						tw = csBw.BottomFlangeThickness;
					}
					break;
				case CrossSectionType.WeldedI:
					var csWI = css as CrossSectionWeldedI;
					hw = csWI.WebHeight;
					tw = csWI.WebThickness;
					break;
				case CrossSectionType.Weldedi:
					var csWii = css as CrossSectionWeldedIAsym;
					hw = csWii.WebHeight;
					tw = csWii.WebThickness;
					break;
				case CrossSectionType.WeldedT:
					var csWT = css as CrossSectionWeldedT;
					hw = csWT.WebHeight;
					tw = csWT.WebThickness;
					break;

				case CrossSectionType.TubularSection_ByRadius:
					// A tiny hw makes the ratio about 1e-5, so circular shapes never reach the
					// limit. Other geometries get 0 for both, a 0/0 ratio of NaN that is not flagged.
					hw = tw = 0.0;
					if (css.Components.Items[0].Geometry is ShapeO)
					{
						hw = 0.00001;
						tw = 1.0;
					}
					break;

				case CrossSectionType.Generic:
					hw = tw = 0.0;
					if (css.Components.Items[0].Geometry is ShapeO)
					{
						hw = 0.00001;
						tw = 1.0;
					}
					// The longer side of the rectangle is taken as hw and the shorter as tw.
					if (css.Components.Items[0].Geometry is Rectangle2D)
                    {
						var csGe = css.Components.Items[0].Geometry as Rectangle2D;
						hw = Math.Max(csGe.Height, csGe.Width);
						tw = Math.Min(csGe.Height, csGe.Width);
					}
					break;

				// don't need for PlasticityBiaxial
				case CrossSectionType.PlasticityBiaxial:
				case CrossSectionType.UserBinaryCombination:
					// Returns before hwtwRatio is computed, so hw, tw and hwtwRatio keep the
					// values from any earlier call; the default case does the same but reports
					// buckling.
					return false;
				default:
					return true;
			}
			hwtwRatio = hw / tw;

			// specified conditions - EN1993-1-14.1(d)
			if (this.hwtwRatio > 72.0 * this.epsilon / this.eta)
			{
				return true;
			}
			return false;
		}

		private void CalcEta()
		{
			// EN 1993-1-5 4.4. - steel grades up to S460
			if (checkData.fy < 4.600001e8)
			{
				this.eta = 1.2;
				return;
			}
			this.eta = 1.0;
		}

		private void CalcEpsilon(bool fireDesign, double kyfiWeb)
		{
			// epsilon = sqrt(2.35e8 / fy), which is 1 for fy = 2.35e8. In fire, fy is first scaled
			// by kyfiWeb; for example 0.5 · 3.55e8 gives epsilon ≈ 1.151, which raises the
			// buckling limit.
			const double E = 2.35e8;
			if (fireDesign)
			{
				epsilon = Math.Sqrt(E / (kyfiWeb * checkData.fy));
			}
			else
            {
				epsilon = Math.Sqrt(E / checkData.fy);
			}
		}
	}
}
