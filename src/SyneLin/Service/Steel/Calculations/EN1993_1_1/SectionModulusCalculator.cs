using System;
using System.Collections.Generic;
using CI.Geometry2D;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	/// <summary>
	/// Plastic section modulus of plates stacked one on another, first plate on top, each centred
	/// on the vertical axis (a welded I, T or box drawn as rectangles): bending about the horizontal
	/// axis.
	/// </summary>
	internal static class SectionModulusCalculator
	{
		/// <summary>
		/// Returns Wpl, the sum of the first moments of area of both halves about the plastic neutral
		/// axis (the axis that splits the area in two); <paramref name="neutralAxisDepth"/> is that
		/// axis measured down from the top of the first plate.
		/// </summary>
		public static double CalculateWpl(IList<Rectangle2D> rectangles, out double neutralAxisDepth)
		{
			var widths = new List<double>(rectangles.Count);
			var heights = new List<double>(rectangles.Count);
			double area = 0.0;
			foreach (Rectangle2D rect in rectangles)
			{
				double b = rect.OrientationHorizontal ? rect.Width : rect.Height;
				double h = rect.OrientationHorizontal ? rect.Height : rect.Width;
				widths.Add(b);
				heights.Add(h);
				area += b * h;
			}

			// plastic neutral axis: the depth with half of the area above it
			neutralAxisDepth = 0.0;
			double top = 0.0;
			double above = 0.0;
			for (int i = 0; i < widths.Count; i++)
			{
				double a = widths[i] * heights[i];
				if (above + a >= area / 2.0 && widths[i] > 0.0)
				{
					neutralAxisDepth = top + (area / 2.0 - above) / widths[i];
					break;
				}

				above += a;
				top += heights[i];
				neutralAxisDepth = top;
			}

			double wpl = 0.0;
			top = 0.0;
			for (int i = 0; i < widths.Count; i++)
			{
				double bottom = top + heights[i];
				wpl += widths[i] * (FirstMoment(top, bottom, neutralAxisDepth));
				top = bottom;
			}

			return wpl;
		}

		/// <summary>Integral of |y - axis| over y from y1 to y2 (y1 &lt;= y2).</summary>
		private static double FirstMoment(double y1, double y2, double axis)
		{
			if (axis <= y1)
			{
				return ((y2 - axis) * (y2 - axis) - (y1 - axis) * (y1 - axis)) / 2.0;
			}

			if (axis >= y2)
			{
				return ((axis - y1) * (axis - y1) - (axis - y2) * (axis - y2)) / 2.0;
			}

			return ((axis - y1) * (axis - y1) + (y2 - axis) * (y2 - axis)) / 2.0;
		}
	}
}
