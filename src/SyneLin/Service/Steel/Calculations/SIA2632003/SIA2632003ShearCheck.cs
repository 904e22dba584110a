/*
 * Computes a steel section's shear resistance and utilization for the Y and Z axes, with a reduced
 * resistance where web buckling applies. DoCheck stores the section and input data in properties,
 * then calls CheckBckLimit. CheckBckLimit derives a buckling height and thickness per axis from
 * the geometry and flags each axis whose hw/tw ratio exceeds √(4E/fy). DoCheck then sets the
 * plastic resistances Av·(fy/√3)/GammaM1. If an axis is flagged, it calls
 * CalculateReducedResistance, which reads the ratios CheckBckLimit left in private fields, so
 * CheckBckLimit must run first. All intermediate values stay readable in the public properties
 * after the call.
 */
using System;
using CI;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace SyneLin.Service.Steel.Calculations.SIA2632003
{
	internal class SIA2632003ShearCheck
	{
		private const double FORCE_PRECISION = 1.0;

		/// <summary>
		/// Set by CheckBckLimit and read by CalculateReducedResistance; Plate and Tendon sections
		/// return before it is assigned, so it keeps whatever an earlier call left.
		/// </summary>
		private double hwtwRatioY;

		private double hwtwRatioZ;

		public double VRdy { get; set; }

		public double Avy { get; set; }

		public double VRdz { get; set; }

		public double Avz { get; set; }

		/// <summary>
		/// Utilization |Qy|/VRdy, or -1 when Qy is within 1.0 of zero; a value above 1 means the
		/// shear force exceeds the resistance.
		/// </summary>
		public double UCy { get; set; }

		public double UCz { get; set; }

		/// <summary>
		/// Buckling thickness and height pairs filled by CheckBckLimit; for some section types the
		/// Y and Z pairs are swapped or set equal, so the suffix does not always match the
		/// geometric axis.
		/// </summary>
		public double twY { get; set; }

		public double hwY { get; set; }

		public double twZ { get; set; }

		public double hwZ { get; set; }

		public double Tauy { get; set; }

		public double Alpha { get; set; }

		public double BetaY { get; set; }

		public double BetaZ { get; set; }

		public double k { get; set; }

		public double TauCrY { get; set; }

		public double TauCrZ { get; set; }

		public double TauRY { get; set; }

		public double TauRZ { get; set; }

		public bool ShearBucklingOccuresY { get; set; }

		public bool ShearBucklingOccuresZ { get; set; }

		private ICrossSection Css { get; set; }

		private SIA263CheckInputData CheckData { get; set; }

		/// <summary>
		/// Resets every result on each call, so one instance can be reused for several force sets,
		/// but the values from the last call overwrite the earlier ones.
		/// </summary>
		public void DoCheck(SIA263CheckInputData checkData, ICrossSection css, InternalForce forces)
		{
			// Kept in properties because CheckBckLimit and CalculateReducedResistance read fy, the
			// material and the geometry through them rather than through parameters.
			Css = css;
			CheckData = checkData;
			ICssCharacteristics cssCharact = Css.CssCharact;
			Avy = cssCharact.Av1;
			Avz = cssCharact.Av2;
			CheckBckLimit(Css);
			// Shear yield stress fy/√3; for example, fy = 235 gives about 135.7.
			Tauy = CheckData.fy / Math.Sqrt(3.0);
			VRdy = Avy * Tauy / CheckData.GammaM1;
			VRdz = Avz * Tauy / CheckData.GammaM1;
			// Both reduced values are computed together, but only a flagged axis replaces its
			// plastic resistance.
			if (ShearBucklingOccuresY || ShearBucklingOccuresZ)
			{
				CalculateReducedResistance(out var vrdY, out var vrdZ);
				if (ShearBucklingOccuresY)
				{
					VRdy = vrdY;
				}
				if (ShearBucklingOccuresZ)
				{
					VRdz = vrdZ;
				}
			}
			// A zero force gives -1 instead of 0, so an unloaded axis can be told apart. For
			// example, Qy = -50 with VRdy = 200 gives UCy = 0.25. The 1E-10 floor keeps a zero
			// resistance from dividing by zero.
			if (Extension.IsZero(forces.Qy, 1.0))
			{
				UCy = -1.0;
			}
			else
			{
				UCy = Math.Abs(forces.Qy) / Math.Max(VRdy, 1E-10);
			}
			if (Extension.IsZero(forces.Qz, 1.0))
			{
				UCz = -1.0;
			}
			else
			{
				UCz = Math.Abs(forces.Qz) / Math.Max(VRdz, 1E-10);
			}
		}

		/// <summary>
		/// Uses a fixed Alpha of 3, so k = 5.34 + 4/9 ≈ 5.784. It builds an elastic critical stress
		/// from E, k and the slenderness, reduces it when it exceeds 0.8·Tauy, and then caps it at
		/// Tauy or lifts it by a post-critical term.
		/// </summary>
		private void CalculateReducedResistance(out double vrdY, out double vrdZ)
		{
			Tauy = CheckData.fy / Math.Sqrt(3.0);
			// E comes from the first component's material only.
			double e = Css.Components.Items[0].Material.E;
			Alpha = 3.0;
			BetaY = hwtwRatioY;
			BetaZ = hwtwRatioZ;
			k = 5.34 + 4.0 / Math.Pow(Alpha, 2.0);
			// Example: E = 210000 and β = 100 give TauCrY = 0.9·210000·5.784/10000 ≈ 109.3. That
			// is above 0.8·135.7 ≈ 108.5, so the next branch replaces it with
			// 0.85·√(135.7·210000·5.784)/100 ≈ 109.1.
			TauCrY = 0.9 * e * k / Math.Pow(BetaY, 2.0);
			TauCrZ = 0.9 * e * k / Math.Pow(BetaZ, 2.0);
			if (TauCrY > 0.8 * Tauy)
			{
				TauCrY = 0.85 * Math.Sqrt(Tauy * e * k) / BetaY;
			}
			if (TauCrY > Tauy)
			{
				TauRY = Tauy;
			}
			else
			{
				// With Alpha = 3 the factor √3/(2√10) is about 0.274. Continuing the example,
				// TauRY ≈ 109.1 + 0.274·(135.7 − 109.1) ≈ 116.4.
				TauRY = TauCrY + Math.Sqrt(3.0) * (Tauy - TauCrY) / (2.0 * Math.Sqrt(1.0 + Math.Pow(Alpha, 2.0)));
			}
			if (TauCrZ > 0.8 * Tauy)
			{
				TauCrZ = 0.85 * Math.Sqrt(Tauy * e * k) / BetaZ;
			}
			if (TauCrZ > Tauy)
			{
				TauRZ = Tauy;
			}
			else
			{
				TauRZ = TauCrZ + Math.Sqrt(3.0) * (Tauy - TauCrZ) / (2.0 * Math.Sqrt(1.0 + Math.Pow(Alpha, 2.0)));
			}
			vrdY = Avy * TauRY / CheckData.GammaM1;
			vrdZ = Avz * TauRZ / CheckData.GammaM1;
		}

		/// <summary>
		/// The switch fills the hw/tw pairs. The shared tail turns them into ratios and flags each
		/// axis whose ratio exceeds √(4E/fy). A tw of 0 with a nonzero hw gives an infinite ratio,
		/// which is flagged.
		/// </summary>
		private void CheckBckLimit(ICrossSection css)
		{
			hwY = twY = hwZ = twZ = 0.0;
			switch (css.CrossSectionType)
			{
			case CrossSectionType.Irec:
			case CrossSectionType.User:
			case CrossSectionType.IBent:
			{
				// The as-casts assume the first component's geometry has the matching shape class;
				// otherwise the member access throws NullReferenceException.
				CssSteelShapeIrec cssSteelShapeIrec = css.Components.Items[0].Geometry as CssSteelShapeIrec;
				hwY = cssSteelShapeIrec.Width * 0.5;
				twY = cssSteelShapeIrec.FlangeThickness;
				hwZ = cssSteelShapeIrec.Height - cssSteelShapeIrec.FlangeThickness;
				twZ = cssSteelShapeIrec.WebThickness;
				break;
			}
			case CrossSectionType.Cec:
			case CrossSectionType.Cea:
			case CrossSectionType.Cef:
			case CrossSectionType.Ceb:
			{
				CssSteelChannel cssSteelChannel = css.Components.Items[0].Geometry as CssSteelChannel;
				hwY = cssSteelChannel.Width - cssSteelChannel.Tw * 0.5;
				twY = cssSteelChannel.Tf;
				hwZ = cssSteelChannel.Depth - cssSteelChannel.Tf;
				twZ = cssSteelChannel.Tw;
				break;
			}
			case CrossSectionType.Ther:
			{
				CssSteelRectangularHollow cssSteelRectangularHollow = css.Components.Items[0].Geometry as CssSteelRectangularHollow;
				hwY = cssSteelRectangularHollow.Width - cssSteelRectangularHollow.Thickness;
				twY = cssSteelRectangularHollow.Thickness;
				hwZ = cssSteelRectangularHollow.Depth - cssSteelRectangularHollow.Thickness;
				twZ = cssSteelRectangularHollow.Thickness;
				break;
			}
			case CrossSectionType.Ror:
			{
				CssSteelCircularHollow cssSteelCircularHollow = css.Components.Items[0].Geometry as CssSteelCircularHollow;
				// Height and thickness are both the wall thickness, so the ratio is 1 and the axis
				// is not flagged for any realistic E/fy.
				hwY = cssSteelCircularHollow.Thickness;
				twY = cssSteelCircularHollow.Thickness;
				hwZ = cssSteelCircularHollow.Thickness;
				twZ = cssSteelCircularHollow.Thickness;
				break;
			}
			case CrossSectionType.TI:
			{
				CssSteelShapeTrec cssSteelShapeTrec = css.Components.Items[0].Geometry as CssSteelShapeTrec;
				hwY = cssSteelShapeTrec.Width * 0.5;
				twY = cssSteelShapeTrec.Tf;
				hwZ = cssSteelShapeTrec.Height - cssSteelShapeTrec.Tf * 0.5;
				twZ = cssSteelShapeTrec.Tw;
				break;
			}
			case CrossSectionType.Ucea:
			case CrossSectionType.Ucef:
			case CrossSectionType.Ucer:
			case CrossSectionType.Uceb:
			{
				// Both axes take the more slender leg. For example, a Z ratio of 20 and a Y ratio
				// of 25 set both pairs to the Y values, ratio 25.
				CssSteelAngle cssSteelAngle2 = css.Components.Items[0].Geometry as CssSteelAngle;
				hwZ = cssSteelAngle2.Depth - cssSteelAngle2.Thickness * 0.5;
				twZ = cssSteelAngle2.Thickness;
				hwY = cssSteelAngle2.Width - cssSteelAngle2.Thickness * 0.5;
				twY = cssSteelAngle2.Thickness;
				double slendernessZ = hwZ / twZ;
				if (hwY / twY > slendernessZ)
				{
					hwZ = hwY;
					twZ = twY;
				}
				else
				{
					hwY = hwZ;
					twY = twZ;
				}
				break;
			}
			case CrossSectionType.M:
			{
				CssSteelAngle cssSteelAngle = css.Components.Items[0].Geometry as CssSteelAngle;
				hwZ = cssSteelAngle.Depth - cssSteelAngle.Thickness;
				twZ = cssSteelAngle.Thickness;
				hwY = cssSteelAngle.Width - cssSteelAngle.Thickness;
				twY = cssSteelAngle.Thickness;
				double slendernessZ = hwZ / twZ;
				if (hwY / twY > slendernessZ)
				{
					hwZ = hwY;
					twZ = twY;
				}
				else
				{
					hwY = hwZ;
					twY = twZ;
				}
				break;
			}
			case CrossSectionType.S:
			{
				CssSteelAngle cssSteelAngle3 = css.Components.Items[0].Geometry as CssSteelAngle;
				hwY = 2.0 * cssSteelAngle3.Width - cssSteelAngle3.Thickness;
				twY = cssSteelAngle3.Thickness;
				hwZ = 2.0 * cssSteelAngle3.Depth - cssSteelAngle3.Thickness;
				twZ = cssSteelAngle3.Thickness;
				break;
			}
			case CrossSectionType.PaU:
			{
				CssSteelChannel cssSteelChannel3 = css.Components.Items[0].Geometry as CssSteelChannel;
				hwY = 2.0 * cssSteelChannel3.Width - cssSteelChannel3.Tw;
				twY = cssSteelChannel3.Tf;
				hwZ = cssSteelChannel3.Depth - cssSteelChannel3.Tw;
				twZ = cssSteelChannel3.Tw;
				break;
			}
			case CrossSectionType.PE:
			{
				CssSteelShapeIrec cssSteelShapeIrec2 = css.Components.Items[0].Geometry as CssSteelShapeIrec;
				hwY = cssSteelShapeIrec2.Width - cssSteelShapeIrec2.WebThickness;
				twY = cssSteelShapeIrec2.FlangeThickness;
				hwZ = cssSteelShapeIrec2.Height - 2.0 * cssSteelShapeIrec2.FlangeThickness;
				twZ = cssSteelShapeIrec2.WebThickness;
				break;
			}
			case CrossSectionType.PaU2:
			{
				CssSteelChannel cssSteelChannel2 = css.Components.Items[0].Geometry as CssSteelChannel;
				CrossSectionBox2U2PI crossSectionBox2U2PI = css as CrossSectionBox2U2PI;
				hwZ = crossSectionBox2U2PI.PlateLength;
				twZ = crossSectionBox2U2PI.PlateThickness;
				hwY = cssSteelChannel2.Depth - cssSteelChannel2.Tf;
				twY = cssSteelChannel2.Tw;
				double slendernessZ = hwZ / twZ;
				if (hwY / twY > slendernessZ)
				{
					hwZ = hwY;
					twZ = twY;
				}
				else
				{
					hwY = hwZ;
					twY = twZ;
				}
				break;
			}
			case CrossSectionType.EqLL:
			{
				CrossSectionBoxFl crossSectionBoxFl = css as CrossSectionBoxFl;
				hwY = crossSectionBoxFl.WebDistance + crossSectionBoxFl.WebThickness;
				twY = crossSectionBoxFl.UpperFlangeThickness;
				// Picks the thinner flange, since it gives the larger ratio for the same hwY.
				if (hwY / twY < hwY / crossSectionBoxFl.BottomFlangeThickness)
				{
					twY = crossSectionBoxFl.BottomFlangeThickness;
				}
				hwZ = crossSectionBoxFl.WebHeight + crossSectionBoxFl.UpperFlangeThickness * 0.5 + crossSectionBoxFl.BottomFlangeThickness * 0.5;
				twZ = crossSectionBoxFl.WebThickness;
				// When the section's Alpha characteristic exceeds 0.01, the Y and Z pairs trade
				// places.
				if (css.CssCharact.Alpha > 0.01)
				{
					double previousHwZ = hwZ;
					double previousTwZ = twZ;
					hwZ = hwY;
					twZ = twY;
					hwY = previousHwZ;
					twY = previousTwZ;
				}
				break;
			}
			case CrossSectionType.EqLLH:
			{
				CrossSectionBoxWeb crossSectionBoxWeb = css as CrossSectionBoxWeb;
				hwY = crossSectionBoxWeb.BottomFlangeWidth + crossSectionBoxWeb.WebThickness;
				twY = crossSectionBoxWeb.UpperFlangeThickness;
				if (hwY / twY < hwY / crossSectionBoxWeb.BottomFlangeThickness)
				{
					twY = crossSectionBoxWeb.BottomFlangeThickness;
				}
				hwZ = crossSectionBoxWeb.FlangeDistance + crossSectionBoxWeb.UpperFlangeThickness * 0.5 + crossSectionBoxWeb.BottomFlangeThickness * 0.5;
				twZ = crossSectionBoxWeb.WebThickness;
				if (css.CssCharact.Alpha > 0.01)
				{
					double previousHwZ = hwZ;
					double previousTwZ = twZ;
					hwZ = hwY;
					twZ = twY;
					hwY = previousHwZ;
					twY = previousTwZ;
				}
				break;
			}
			case CrossSectionType.WI:
			{
				CrossSectionWeldedI crossSectionWeldedI = css as CrossSectionWeldedI;
				hwY = crossSectionWeldedI.FlangeWidth * 0.5;
				twY = crossSectionWeldedI.FlangeThickness;
				hwZ = crossSectionWeldedI.WebHeight + crossSectionWeldedI.FlangeThickness;
				twZ = crossSectionWeldedI.WebThickness;
				if (css.CssCharact.Alpha > 0.01)
				{
					double previousHwZ = hwZ;
					double previousTwZ = twZ;
					hwZ = hwY;
					twZ = twY;
					hwY = previousHwZ;
					twY = previousTwZ;
				}
				break;
			}
			case CrossSectionType.WIAsym:
			{
				CrossSectionWeldedIAsym crossSectionWeldedIAsym = css as CrossSectionWeldedIAsym;
				hwY = crossSectionWeldedIAsym.UpperFlangeWidth * 0.5;
				twY = crossSectionWeldedIAsym.UpperFlangeThickness;
				// Uses whichever flange has the larger half-width to thickness ratio.
				if (hwY / twY < crossSectionWeldedIAsym.BottomFlangeWidth * 0.5 / crossSectionWeldedIAsym.BottomFlangeThickness)
				{
					hwY = crossSectionWeldedIAsym.BottomFlangeWidth * 0.5;
					twY = crossSectionWeldedIAsym.BottomFlangeThickness;
				}
				hwZ = crossSectionWeldedIAsym.WebHeight + crossSectionWeldedIAsym.UpperFlangeThickness * 0.5 + crossSectionWeldedIAsym.BottomFlangeThickness * 0.5;
				twZ = crossSectionWeldedIAsym.WebThickness;
				if (css.CssCharact.Alpha > 0.01)
				{
					double previousHwZ = hwZ;
					double previousTwZ = twZ;
					hwZ = hwY;
					twZ = twY;
					hwY = previousHwZ;
					twY = previousTwZ;
				}
				break;
			}
			case CrossSectionType.WT:
			{
				CrossSectionWeldedT crossSectionWeldedT = css as CrossSectionWeldedT;
				hwY = crossSectionWeldedT.FlangeWidth * 0.5;
				twY = crossSectionWeldedT.FlangeThickness;
				hwZ = crossSectionWeldedT.WebHeight + crossSectionWeldedT.FlangeThickness * 0.5;
				twZ = crossSectionWeldedT.WebThickness;
				if (css.CssCharact.Alpha > 0.01)
				{
					double previousHwZ = hwZ;
					double previousTwZ = twZ;
					hwZ = hwY;
					twZ = twY;
					hwY = previousHwZ;
					twY = previousTwZ;
				}
				break;
			}
			// Only Z is set here, and only when the geometry is ShapeO, as a near-zero ratio
			// (1E-05) that never flags buckling. hwY and twY stay at 0, which gives a 0/0 ratio
			// of NaN; NaN compares false, so the axis is not flagged.
			case CrossSectionType.RectangularHollowWelded:
			{
				ShapeO shapeO = css.Components.Items[0].Geometry as ShapeO;
				if (shapeO != null)
				{
					hwZ = 1E-05;
					twZ = 1.0;
				}
				break;
			}
			case CrossSectionType.U:
			{
				ShapeO shapeO = css.Components.Items[0].Geometry as ShapeO;
				if (shapeO != null)
				{
					hwZ = 1E-05;
					twZ = 1.0;
				}
				Rectangle2D rectangle2D = css.Components.Items[0].Geometry as Rectangle2D;
				if (rectangle2D != null)
				{
					// The longer side is the height and the shorter the thickness; the Y pair
					// stays 0, so the Y ratio is NaN and Y is not flagged.
					hwZ = Math.Max(rectangle2D.Height, rectangle2D.Width);
					twZ = Math.Min(rectangle2D.Height, rectangle2D.Width);
				}
				break;
			}
			case CrossSectionType.Plate:
			case CrossSectionType.Tendon:
				// Both flags are cleared and the method returns before the ratios are computed, so
				// the reduced resistance is never used for these types.
				ShearBucklingOccuresZ = false;
				ShearBucklingOccuresY = false;
				return;
			}
			// Any other type that reaches this point, such as Rectangle, keeps hw and tw at 0, so
			// its ratios are NaN and no buckling is flagged.
			hwtwRatioZ = hwZ / twZ;
			// Example limit: E = 210000 and fy = 235 give √3574.5 ≈ 59.8, so a Z ratio above about
			// 59.8 is flagged.
			if (hwtwRatioZ > Math.Sqrt(4.0 * Css.Components.Items[0].Material.E / CheckData.fy))
			{
				ShearBucklingOccuresZ = true;
			}
			else
			{
				ShearBucklingOccuresZ = false;
			}
			hwtwRatioY = hwY / twY;
			if (hwtwRatioY > Math.Sqrt(4.0 * Css.Components.Items[0].Material.E / CheckData.fy))
			{
				ShearBucklingOccuresY = true;
			}
			else
			{
				ShearBucklingOccuresY = false;
			}
		}
	}
}
