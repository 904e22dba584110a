using System;

namespace CI.Geometry2D
{
	/// <summary>A rolled I section, centred on the origin: flanges along X, web along Y, root fillets of radius <see cref="Arc"/>.</summary>
	[Serializable]
	public class CssSteelShapeIrec : Region2D
	{
		public double Height { get; set; }

		public double Width { get; set; }

		public double FlangeThickness { get; set; }

		public double WebThickness { get; set; }

		/// <summary>Radius of the root fillets between the web and the flanges.</summary>
		public double Arc { get; set; }

		/// <summary>Radius of the flange tips.</summary>
		public double R2 { get; set; }

		/// <summary>Slope of the inner faces of the flanges (0 for parallel flanges).</summary>
		public double FlangeSlope { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				// 20 segments from the top left corner down the left side, as the callers read them by index:
				// [2] ends where the top left fillet starts, [3]/[4] at the web's straight ends, [8]/[9] at the bottom corners, [18] at the top right one
				double b = Width / 2, h = Height / 2, w = WebThickness / 2, f = h - FlangeThickness, r = Arc, t = R2;
				return new OutlineBuilder(-b, h, true)
					.Line(-b, f + t).Arc(-b + t, f, -b + t, f + t).Line(-w - r, f).Arc(-w, f - r, -w - r, f - r)
					.Line(-w, -f + r).Arc(-w - r, -f, -w - r, -f + r).Line(-b + t, -f).Arc(-b, -f - t, -b + t, -f - t).Line(-b, -h)
					.Line(b, -h).Line(b, -f - t).Arc(b - t, -f, b - t, -f - t).Line(w + r, -f).Arc(w, -f + r, w + r, -f + r)
					.Line(w, f - r).Arc(w + r, f, w + r, f - r).Line(b - t, f).Arc(b, f + t, b - t, f + t).Line(b, h)
					.Close();
			}
		}
	}
}
