/*
 * Turns parsed section data into cross-sections of a structural model. Text coordinate pairs
 * become a 2D region, and section names are mapped through a lookup table or by swapping
 * characters. Each shape builder reads its numbers from a list in a fixed order and adds a section
 * through the model's section factory. Most builders update the section passed in when it is not
 * null and create one with the given uid when it is null. The steel I, steel T and generic
 * builders create only when none is passed, and the two pair builders always create a new one.
 * VersionUpdate reads the instance field mctVersion, so that field must be set before it is
 * called.
 */
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace StructuralModelTools
{
	public partial class StructuralModelFromMCT
	{
		/// <summary>
		/// Each string holds alternating x,y values separated by commas, so "0,0,0.2,0" yields the
		/// points (0,0) and (0.2,0); the number of values in each string must be even, or array[i +
		/// 1] runs past the end.
		/// </summary>
		private IRegion2D CreateRegion2D(IList<string> textPoints)
		{
			IList<Point> list = new List<Point>();
			foreach (string textPoint in textPoints)
			{
				string[] array = textPoint.Split(',');
				for (int i = 0; i < array.Length; i += 2)
				{
					double value = 0.0;
					double value2 = 0.0;
					NumberStyles style = NumberStyles.Any;
					// A value that fails to parse stays 0.0 and is still added as a coordinate.
					bool flag = double.TryParse(array[i], style, CultureInfo.InvariantCulture, out value);
					bool flag2 = double.TryParse(array[i + 1], style, CultureInfo.InvariantCulture, out value2);
					FixDoubleInput(ref value);
					FixDoubleInput(ref value2);
					Point p = new Point(value, value2);
					list.Add(p);
				}
			}
			// The point polygon becomes a polyline with arc segments, and
			// GetPolyLineWithArcAsRegion wraps that polyline as the returned region.
			Polygon2D region = new Polygon2D(list);
			IPolyLine2D value3 = null;
			region.ConvertToPolyLineWithArc(out value3);
			return GetPolyLineWithArcAsRegion(value3);
		}

		/// <summary>
		/// Returns 0, 1 or 2. Field 13 containing "europe" or "ocele" gives 1, and a format version
		/// of 9.4 or above gives 2 whatever field 13 holds. Any major above 9, such as 10.2, also
		/// gives 2.
		/// </summary>
		private int VersionUpdate(string[] separated)
		{
			int result = 0;
			// The separated fields must hold at least fourteen entries.
			string text = separated[13];
			if (text.Contains("europe") || text.Contains("ocele"))
			{
				result = 1;
			}
			if (mctVersion.Major >= 9)
			{
				if (mctVersion.Major > 9 || mctVersion.Minor >= 4)
				{
					result = 2;
				}
			}
			return result;
		}

		private string ConvertIdeaName(string name)
		{
			string value = string.Empty;
			// A name found in conversionTableCss is returned as it is, without the character
			// replacements below.
			if (conversionTableCss.TryGetValue(name, out value))
			{
				return value;
			}
			if (name.Contains('x'))
			{
				name = ReplaceChar(name);
			}
			// Only names containing "HSS" have an uppercase X replaced with '/', so a name such as
			// HSS6X6 has its X swapped through ReplaceChar.
			if (name.Contains("HSS"))
			{
				if (name.Contains('X'))
				{
					name = ReplaceChar(name, 'X', '/');
				}
			}
			return name;
		}

		private ICrossSection CreateMprlSection(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, string name)
		{
			if (css == null)
			{
				// A new section is built only when css is null, named as given and tagged with
				// these five material kinds and an empty Guid; an existing section is returned
				// unchanged.
				ICssFactory cssFactory = GetCssFactory(structuralModel);
				string name2 = name;
				IMaterial material = mater;
				Guid empty = Guid.Empty;
				List<string> obj = new List<string>
				{
					"STEEL",
					"CONCRETE",
					"ALUMINIUM",
					"GENERIC",
					"TIMBER"
				};
				css = cssFactory.NewCrossSection(name2, material, empty, obj.ToArray(), uid);
			}
			return css;
		}

		private ICrossSection CreatePairAngleSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double num = cssParams[0];
			double num2 = cssParams[1];
			double num3 = cssParams[2];
			double num4 = cssParams[3];
			double num5 = cssParams[4];
			// cssParams[1] is passed before cssParams[0], and a new section replaces any css
			// passed in; the result is then turned by pi, that is 180 degrees.
			css = GetCssFactory(structuralModel).AddAngle(mater, num2, num, num3, 0.0001, 0.0001, num5, false, false, uid);
			css.SetStrongAxisRotationAngle(Math.PI);
			return css;
		}

		private ICrossSection CreatePairChanelSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double h = cssParams[0];
			double b = cssParams[1];
			double tw = cssParams[2];
			double num = cssParams[3];
			double r = cssParams[4];
			// A new channel is created each time, whatever css holds, with tw passed twice.
			css = GetCssFactory(structuralModel).AddCChannel(mater, b, h, tw, num, 0.0001, tw, 0.0, r, uid);
			return css;
		}

		private ICrossSection CreateChanelSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double h = cssParams[0];
			double w = cssParams[1];
			double num = cssParams[2];
			double num2 = cssParams[3];
			double num3 = cssParams[4];
			double r = cssParams[5];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddCChannel(w, h, num, num2, 0.0001, 0.0001, 0.0, false, mater, uid);
			}
			else
			{
				// Unlike the other updates, this one applies the passed material mater.
				GetCssFactory(structuralModel).UpdateCChannel(css, w, h, num, num2, 0.0001, 0.0001, 0.0, mater);
			}
			return css;
		}

		private ICrossSection CreateIsection(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double h = cssParams[0];
			double num = cssParams[1];
			double tw = cssParams[2];
			double tf = cssParams[3];
			double num2 = cssParams[4];
			double r = cssParams[5];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddIBeam(h, num, num2, r, tf, tw, mater, uid);
			}
			else
			{
				// The update keeps the material of the existing section's first component and does
				// not use mater.
				GetCssFactory(structuralModel).UpdateIBeam(css, h, num, num2, r, tf, tw, css.Components.Items[0].Material);
			}
			return css;
		}

		private ICrossSection CreateIsectionSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double num = cssParams[0];
			double w = cssParams[1];
			double num2 = cssParams[2];
			double num3 = cssParams[3];
			double num4 = cssParams[4];
			double h = cssParams[5];
			// A second width below 0.001 falls back to the first width w, and a second flange
			// thickness below 0.001 falls back to num3.
			if (num4 < 0.0010)
			{
				num4 = w;
			}
			if (h < 0.0010)
			{
				h = num3;
			}
			// Height minus both flange thicknesses, so 0.3 with flanges of 0.015 each gives 0.27.
			double d = num - num3 - h;
			// These values go to the factory as invariant-culture strings scaled by 1000, so 0.015
			// becomes "15".
			string w2 = string.Format(CultureInfo.InvariantCulture, "{0}", num3 * 1000.0);
			string h2 = string.Format(CultureInfo.InvariantCulture, "{0}", h * 1000.0);
			string tw = string.Format(CultureInfo.InvariantCulture, "{0}", num2 * 1000.0);
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddIBeamSteel(mater, w, w2, num4, h2, d, tw, uid);
			}
			return css;
		}

		private ICrossSection CreateOctagon(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double a = cssParams[0];
			double b = cssParams[1];
			double c = cssParams[2];
			double d = cssParams[3];
			double e = cssParams[4];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddOctagon(a, b, c, d, e, mater, uid);
				IRegion2D region = css.Components.FirstOrDefault().Geometry;
				// A first outline segment that ends at the outline's start point, within 1E-09,
				// has zero length and is removed.
				if (region.Outline.Segments.Any() && EqualityHelperBasic.IsEqual(region.Outline.StartPoint, region.Outline.Segments[0].EndPoint, 1E-09))
				{
					region.Outline.Segments.RemoveAt(0);
				}
			}
			else
			{
				// The returned section is discarded, and css, updated in place by the factory
				// call, is returned.
				ICrossSection css2 = GetCssFactory(structuralModel).UpdateOctagon(css, a, b, c, d, e, css.Components.Items[0].Material);
			}
			return css;
		}

		private ICrossSection CreateLsectionSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double cssHeight = cssParams[0];
			double num = cssParams[1];
			double num2 = cssParams[2];
			double thickness = cssParams[3];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddAngleEqLeg(cssHeight, num, thickness, num2, 0.0001, false, false, mater, uid);
				// The rotation by -pi/2 is applied only when the angle is created, not when it is
				// updated.
				css.SetStrongAxisRotationAngle(-Math.PI / 2.0);
			}
			else
			{
				GetCssFactory(structuralModel).UpdateAngle(css, cssHeight, num, thickness, num2, 0.0001, false, false, css.Components.Items[0].Material);
			}
			return css;
		}

		private ICrossSection CreateLsection(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double cssHeight = cssParams[0];
			double num = cssParams[1];
			double num2 = cssParams[2];
			double thickness = cssParams[3];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddAngleEqLeg(cssHeight, num, thickness, num2, mater, uid);
			}
			else
			{
				GetCssFactory(structuralModel).UpdateAngle(css, cssHeight, num, thickness, num2, css.Components.Items[0].Material);
			}
			return css;
		}

		private ICrossSection CreateTsection(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			// Unlike the other builders, cssParams[1] is taken as the height and cssParams[0] as
			// the second dimension.
			double h = cssParams[1];
			double num = cssParams[0];
			double tw = cssParams[2];
			double tf = cssParams[3];
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddTBeam(h, num, tw, tf, mater, uid);
			}
			else
			{
				GetCssFactory(structuralModel).UpdateTBeam(css, h, num, tw, tf, css.Components.Items[0].Material);
			}
			return css;
		}

		private ICrossSection CreateTsectionSteel(IStructuralModel structuralModel, int uid, ICrossSection css, IMaterial mater, IList<double> cssParams)
		{
			double num = cssParams[1];
			double cssHeight = cssParams[0];
			double num2 = cssParams[2];
			double thickness = cssParams[3];
			// Height minus thickness; for example 0.2 and 0.012 give 0.188. The thickness and num2
			// are passed as strings scaled by 1000.
			double num3 = cssHeight - thickness;
			string w = string.Format(CultureInfo.InvariantCulture, "{0}", thickness * 1000.0);
			string hexa = string.Format(CultureInfo.InvariantCulture, "{0}", num2 * 1000.0);
			if (css == null)
			{
				css = GetCssFactory(structuralModel).AddITeamSteel(mater, num, w, num3, hexa, addNotch: false, uid);
			}
			return css;
		}
	}
}
