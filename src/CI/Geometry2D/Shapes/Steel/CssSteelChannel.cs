using System;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>A rolled channel, its bounding box centred on the origin: web on the left along Y, flanges to the right, root fillets; the outline starts at the bottom of the back of the web and runs along the bottom flange; of radius <see cref="Rw"/>.</summary>
	[Serializable]
	public class CssSteelChannel : Region2D
	{
		public double Depth { get; set; }

		public double Width { get; set; }

		/// <summary>Flange thickness.</summary>
		public double Tf { get; set; }

		/// <summary>Web thickness.</summary>
		public double Tw { get; set; }

		/// <summary>Radius of the root fillets between the web and the flanges.</summary>
		public double Rw { get; set; }

		/// <summary>Radius of the flange tips.</summary>
		public double R1 { get; set; }

		/// <summary>Slope of the inner faces of the flanges (0 for parallel flanges).</summary>
		public double FlangeSlope { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				// 12 segments from the bottom of the back of the web, as the callers read them by index:
				// [0], [9] and [10] end at the corners, [3] where the bottom fillet starts, [4]/[5] at the web's straight ends
				double b = Width / 2, h = Depth / 2, f = h - Tf, w = -b + Tw, r = Rw, t = R1;
				return new OutlineBuilder(-b, -h, true)
					.Line(b, -h).Line(b, -f - t).Arc(b - t, -f, b - t, -f - t).Line(w + r, -f).Arc(w, -f + r, w + r, -f + r)
					.Line(w, f - r).Arc(w + r, f, w + r, f - r).Line(b - t, f).Arc(b, f + t, b - t, f + t).Line(b, h).Line(-b, h)
					.Close();
			}
		}
	}
}
