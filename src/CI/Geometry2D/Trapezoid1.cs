using System;

namespace CI.Geometry2D
{
	/// <summary>A trapezoid symmetric about the Y axis, its bounding box centred on the origin.</summary>
	[Serializable]
	public class Trapezoid1 : Region2D
	{
		public Trapezoid1()
		{
		}

		public Trapezoid1(double height, double widthTop, double widthBottom)
		{
			Height = height;
			WidthTop = widthTop;
			WidthBottom = widthBottom;
		}

		public double Height { get; set; }

		public double WidthTop { get; set; }

		public double WidthBottom { get; set; }

		/// <summary>The bottom side, <see cref="WidthBottom"/>.</summary>
		public double A { get => WidthBottom; set => WidthBottom = value; }

		/// <summary>The height, <see cref="Height"/>.</summary>
		public double B { get => Height; set => Height = value; }

		/// <summary>The top side, <see cref="WidthTop"/>.</summary>
		public double C { get => WidthTop; set => WidthTop = value; }

		public override IPolyLine2D Outline
		{
			get
			{
				double h = Height / 2, t = WidthTop / 2, b = WidthBottom / 2;
				return new OutlineBuilder(-b, -h).Line(b, -h).Line(t, h).Line(-t, h).Close();
			}
		}
	}
}
