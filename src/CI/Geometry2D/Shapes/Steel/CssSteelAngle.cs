using System;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>A rolled angle, its bounding box centred on the origin: the leg of <see cref="Depth"/> along Y on the left, the leg of <see cref="Width"/> along X at the bottom, root fillet of radius <see cref="Rw"/>.</summary>
	[Serializable]
	public class CssSteelAngle : Region2D
	{
		public double Depth { get; set; }

		public double Width { get; set; }

		public double Thickness { get; set; }

		/// <summary>Radius of the root fillet between the legs.</summary>
		public double Rw { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				// 9 segments, as the callers read them by index ([3]/[4] at the ends of the fillet, [7] at the top of the
				// back of the upright leg): each leg's toe has a fillet of its own, of no radius here
				double b = Width / 2, h = Depth / 2, x = -b + Thickness, y = -h + Thickness, r = Rw;
				return new OutlineBuilder(-b, -h, true)
					.Line(b, -h).Line(b, y).Arc(b, y, b, y).Line(x + r, y).Arc(x, y + r, x + r, y + r).Line(x, h).Arc(x, h, x, h).Line(-b, h)
					.Close();
			}
		}
	}
}
