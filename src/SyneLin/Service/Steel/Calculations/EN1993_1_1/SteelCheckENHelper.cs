/*
 * Answers two questions about a cross-section for the steel checks: is it supported, and what is
 * its governing plate thickness? It also fills in missing fy40/fu40 values on a steel material.
 * The support test switches on CrossSectionType. For single-component sections it also looks at
 * the first component's geometry. The thickness lookup is an ordered chain of type and geometry
 * tests in which the first match decides. The material fix-up overwrites fy40 and fu40 from a
 * fixed name table, or from fy/fu when no name matches, and calls Modify after every change.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	internal class SteelCheckENHelper
	{
		public static bool CompatibleCrossSection(ICrossSection css)
		{
			switch (css.CrossSectionType)
			{
				// For these two types every component must carry an IMatSteelECEN material; a
				// single other material rejects the section, while an empty component list passes.
				case (CrossSectionType)38:
				case (CrossSectionType)51:
					{
						foreach (ICssComponent item in css.Components.Items)
						{
							if (!(item.Material is IMatSteelECEN))
							{
								return false;
							}
						}
						return true;
					}
				// Single-component sections are accepted only when the first component's geometry
				// is one of these four shape classes.
				case CrossSectionType.OneComponentCss:
					if (css.Components.Items[0].Geometry is CI.Geometry2D.CssSteelShapeIrec)
					{
						return true;
					}
					if (css.Components.Items[0].Geometry is CI.Geometry2D.Shapes.Steel.CssSteelChannel)
					{
						return true;
					}
					if (css.Components.Items[0].Geometry is CI.Geometry2D.Rectangle2D)
					{
						return true;
					}
					if (css.Components.Items[0].Geometry is CI.Geometry2D.ShapeO)
					{
						return true;
					}
					return false;
				case (CrossSectionType)1:
				case (CrossSectionType)13:
				case (CrossSectionType)39:
					return true;
				case (CrossSectionType)4:
				case (CrossSectionType)7:
				case (CrossSectionType)8:
				case (CrossSectionType)14:
					return true;
				case (CrossSectionType)2:
				case (CrossSectionType)10:
				case (CrossSectionType)11:
				case (CrossSectionType)15:
					return true;
				case (CrossSectionType)5:
					return true;
				case (CrossSectionType)6:
					return true;
				case (CrossSectionType)3:
					return true;
				case (CrossSectionType)21:
					return true;
				case (CrossSectionType)18:
					return true;
				case (CrossSectionType)19:
					return true;
				case (CrossSectionType)22:
					return true;
				case (CrossSectionType)16:
					return true;
				case (CrossSectionType)17:
					return true;
				case (CrossSectionType)24:
					return true;
				case (CrossSectionType)23:
					return true;
				case (CrossSectionType)25:
					return true;
				case (CrossSectionType)26:
					return true;
				case (CrossSectionType)27:
					return true;
				// Any type not listed above is unsupported.
				default:
					return false;
			}
		}

		/// <summary>
		/// Tests run top to bottom and the first match returns. Many tests accept either a
		/// CrossSectionType value or a geometry class of the first component, so a section can be
		/// caught by an earlier block through its geometry alone. Reordering the blocks changes
		/// results.
		/// </summary>
		public static double GetMaxMaterialThickness(ICrossSection css)
		{
			if (css.CrossSectionType == (CrossSectionType)1 || css.CrossSectionType == (CrossSectionType)13 || css.Components.Items[0].Geometry is CI.Geometry2D.CssSteelShapeIrec || css.CrossSectionType == (CrossSectionType)18 || css.CrossSectionType == (CrossSectionType)39)
			{
				// The matching block casts the geometry directly, so the first component must
				// really hold this shape class.
				CI.Geometry2D.CssSteelShapeIrec cssSteelShapeIrec = (CI.Geometry2D.CssSteelShapeIrec)css.Components.Items[0].Geometry;
				return Math.Max(cssSteelShapeIrec.FlangeThickness, cssSteelShapeIrec.WebThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)2 || css.CrossSectionType == (CrossSectionType)15 || css.Components.Items[0].Geometry is CI.Geometry2D.Shapes.Steel.CssSteelAngle || css.CrossSectionType == (CrossSectionType)21 || css.CrossSectionType == (CrossSectionType)22 || css.CrossSectionType == (CrossSectionType)10 || css.CrossSectionType == (CrossSectionType)11)
			{
				// The as-cast yields the angle's single Thickness.
				return (css.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelAngle).Thickness;
			}
			if (css.CrossSectionType == (CrossSectionType)3 || css.Components.Items[0].Geometry is CI.Geometry2D.CssSteelShapeTrec)
			{
				CI.Geometry2D.CssSteelShapeTrec cssSteelShapeTrec = (CI.Geometry2D.CssSteelShapeTrec)css.Components.Items[0].Geometry;
				return Math.Max(cssSteelShapeTrec.Tw, cssSteelShapeTrec.Tf);
			}
			// This type combines a channel from the first component with the section's own
			// PlateThickness; the result is the largest of plate thickness, channel flange and
			// channel web.
			if (css.CrossSectionType == (CrossSectionType)20)
			{
				CI.Geometry2D.Shapes.Steel.CssSteelChannel cssSteelChannel = css.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelChannel;
				double plateOrFlangeThickness = Math.Max((css as CrossSectionBox2U2PI).PlateThickness, cssSteelChannel.Tf);
				return Math.Max(cssSteelChannel.Tw, plateOrFlangeThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)19 || css.Components.Items[0].Geometry is CI.Geometry2D.Shapes.Steel.CssSteelChannel || css.CrossSectionType == (CrossSectionType)4 || css.CrossSectionType == (CrossSectionType)14 || css.CrossSectionType == (CrossSectionType)7 || css.CrossSectionType == (CrossSectionType)8)
			{
				CI.Geometry2D.Shapes.Steel.CssSteelChannel cssSteelChannel2 = css.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelChannel;
				return Math.Max(cssSteelChannel2.Tf, cssSteelChannel2.Tw);
			}
			// Each welded or box section below reads its thicknesses from the section object
			// itself, not from component geometry, and returns the largest of them.
			if (css.CrossSectionType == (CrossSectionType)17 || css as CrossSectionBoxWeb != null)
			{
				CrossSectionBoxWeb crossSectionBoxWeb = css as CrossSectionBoxWeb;
				double upperFlangeOrWebThickness = Math.Max(crossSectionBoxWeb.UpperFlangeThickness, crossSectionBoxWeb.WebThickness);
				return Math.Max(crossSectionBoxWeb.BottomFlangeThickness, upperFlangeOrWebThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)16 || css as CrossSectionBoxFl != null)
			{
				CrossSectionBoxFl crossSectionBoxFl = css as CrossSectionBoxFl;
				double flangeThickness = Math.Max(crossSectionBoxFl.BottomFlangeThickness, crossSectionBoxFl.UpperFlangeThickness);
				return Math.Max(crossSectionBoxFl.WebThickness, flangeThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)24 || css as CrossSectionWeldedIAsym != null)
			{
				CrossSectionWeldedIAsym crossSectionWeldedIAsym = css as CrossSectionWeldedIAsym;
				return Math.Max(Math.Max(crossSectionWeldedIAsym.UpperFlangeThickness, crossSectionWeldedIAsym.BottomFlangeThickness), crossSectionWeldedIAsym.WebThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)23 || css as CrossSectionWeldedI != null)
			{
				CrossSectionWeldedI crossSectionWeldedI = css as CrossSectionWeldedI;
				return Math.Max(crossSectionWeldedI.FlangeThickness, crossSectionWeldedI.WebThickness);
			}
			if (css.CrossSectionType == (CrossSectionType)25 || css as CrossSectionWeldedT != null)
			{
				CrossSectionWeldedT crossSectionWeldedT = css as CrossSectionWeldedT;
				return Math.Max(crossSectionWeldedT.FlangeThickness, crossSectionWeldedT.WebThickness);
			}
			// The two hollow profiles each expose one wall thickness.
			if (css.CrossSectionType == (CrossSectionType)5 || css.Components.Items[0].Geometry is CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow)
			{
				return (css.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow).Thickness;
			}
			if (css.CrossSectionType == (CrossSectionType)6 || css.Components.Items[0].Geometry is CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow)
			{
				return (css.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow).Thickness;
			}
			// The solid round section returns its diameter.
			if (css.CrossSectionType == (CrossSectionType)26 || css.Components.Items[0].Geometry is CI.Geometry2D.ShapeO)
			{
				return (css.Components.Items[0].Geometry as CI.Geometry2D.ShapeO).Diameter;
			}
			// The solid rectangle returns its smaller side: width 0.02 and height 0.3 give 0.02.
			if (css.CrossSectionType == (CrossSectionType)27 || css.Components.Items[0].Geometry is CI.Geometry2D.Rectangle2D)
			{
				CI.Geometry2D.Rectangle2D rectangle2D = css.Components.Items[0].Geometry as CI.Geometry2D.Rectangle2D;
				return Math.Min(rectangle2D.Width, rectangle2D.Height);
			}
			// A small positive value rather than zero is returned when nothing above matches.
			return 1E-06;
		}

		/// <summary>
		/// A material counts as already filled in when both fy40 and fu40 exceed 1.0; it is then
		/// left untouched. Otherwise both values are replaced together, so one valid value alone is
		/// still overwritten.
		/// </summary>
		public static void CorrectOldMaterial(IMatSteelECEN material)
		{
			if (material == null)
			{
				return;
			}
			// Both values must exceed 1.0 to skip the fix-up.
			if (material.fu40 > 1.0 && material.fy40 > 1.0)
			{
				return;
			}
			// Each grade is matched by exact, case-sensitive string comparison against three
			// spellings (compact, spaced, underscored); any other spelling falls through to the
			// generic branch at the end. Example: a material named "S 355" with fy40 = 0 gets fy40
			// = 335000000.0 and fu40 = 470000000.0, then Modify is called and the method returns.
			if (material.Name == "S235" || material.Name == "S 235" || material.Name == "S_235")
			{
				material.fy40 = 215000000.0;
				material.fu40 = 360000000.0;
				// Modify is called after each assignment pair so the changed values are registered
				// on the material object.
				material.Modify();
				return;
			}
			if (material.Name == "S275" || material.Name == "S 275" || material.Name == "S_275")
			{
				material.fy40 = 255000000.0;
				material.fu40 = 410000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355" || material.Name == "S 355" || material.Name == "S_355")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 470000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S450" || material.Name == "S 450" || material.Name == "S_450")
			{
				material.fy40 = 410000000.0;
				material.fu40 = 550000000.0;
				material.Modify();
				return;
			}
			// The suffixed grades below carry their own fu40 values, which can differ from the
			// plain grade of the same number.
			if (material.Name == "S275 N/NL" || material.Name == "S 275 N/NL" || material.Name == "S_275_N/NL")
			{
				material.fy40 = 255000000.0;
				material.fu40 = 370000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355 N/NL" || material.Name == "S 355 N/NL" || material.Name == "S_355_N/NL")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 470000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S420 N/NL" || material.Name == "S 420 N/NL" || material.Name == "S_420_N/NL")
			{
				material.fy40 = 390000000.0;
				material.fu40 = 520000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S460 N/NL" || material.Name == "S 460 N/NL" || material.Name == "S_460_N/NL")
			{
				material.fy40 = 430000000.0;
				material.fu40 = 540000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S275 M/ML" || material.Name == "S 275 M/ML" || material.Name == "S_275_M/ML")
			{
				material.fy40 = 255000000.0;
				material.fu40 = 360000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355 M/ML" || material.Name == "S 355 M/ML" || material.Name == "S_355_M/ML")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 450000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S420 M/ML" || material.Name == "S 420 M/ML" || material.Name == "S_420_M/ML")
			{
				material.fy40 = 390000000.0;
				material.fu40 = 500000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S460 M/ML" || material.Name == "S 460 M/ML" || material.Name == "S_460_M/ML")
			{
				material.fy40 = 430000000.0;
				material.fu40 = 530000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S235W" || material.Name == "S 235 W" || material.Name == "S_235_W")
			{
				material.fy40 = 215000000.0;
				material.fu40 = 340000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355W" || material.Name == "S 355 W" || material.Name == "S_355_W")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 490000000.0;
				material.Modify();
				return;
			}
			// The names in this branch contain slashes and must match character for character.
			if (material.Name == "S460Q/Q/QL1" || material.Name == "S 460 Q/Q/QL1" || material.Name == "S_460_Q/Q/QL1")
			{
				material.fy40 = 440000000.0;
				material.fu40 = 550000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S235H" || material.Name == "S 235 H" || material.Name == "S_235_H")
			{
				material.fy40 = 215000000.0;
				material.fu40 = 340000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S275H" || material.Name == "S 275 H" || material.Name == "S_275_H")
			{
				material.fy40 = 255000000.0;
				material.fu40 = 410000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355H" || material.Name == "S 355 H" || material.Name == "S_355_H")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 490000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S275 NH/NLH" || material.Name == "S 275 NH/NLH" || material.Name == "S_275_NH/NLH")
			{
				material.fy40 = 255000000.0;
				material.fu40 = 370000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S355 NH/NLH" || material.Name == "S 355 NH/NLH" || material.Name == "S_355_NH/NLH")
			{
				material.fy40 = 335000000.0;
				material.fu40 = 470000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S420 NH/NLH" || material.Name == "S 420 NH/NLH" || material.Name == "S_420_NH/NLH")
			{
				material.fy40 = 390000000.0;
				material.fu40 = 520000000.0;
				material.Modify();
				return;
			}
			if (material.Name == "S460 NH/NLH" || material.Name == "S 460 NH/NLH" || material.Name == "S_460_NH/NLH")
			{
				material.fy40 = 430000000.0;
				material.fu40 = 550000000.0;
				material.Modify();
				return;
			}
			// For an unrecognised name the fallback copies fy and fu. Example: fy = 300000000.0
			// and fu = 450000000.0 become fy40 and fu40 unchanged.
			material.fy40 = material.fy;
			material.fu40 = material.fu;
			material.Modify();
		}
	}
}
