using System;

namespace CI.Geometry2D
{
	/// <summary>A solid rectangle centred on the origin.</summary>
	[Serializable]
	public class Rectangle2D : Region2D
	{
		public Rectangle2D()
		{
		}

		/// <summary>A rectangle <paramref name="width"/> wide and <paramref name="height"/> high; with <paramref name="orientationHorizintal"/> false the width runs along Y.</summary>
		public Rectangle2D(double width, double height, bool orientationHorizintal)
		{
			Width = width;
			Height = height;
			OrientationHorizontal = orientationHorizintal;
		}

		public double Width { get; set; }

		public double Height { get; set; }

		/// <summary>The side <see cref="Width"/>.</summary>
		public double A { get => Width; set => Width = value; }

		/// <summary>The side <see cref="Height"/>.</summary>
		public double B { get => Height; set => Height = value; }

		/// <summary>Whether the width runs along X (true) or along Y.</summary>
		public bool OrientationHorizontal { get; set; } = true;

		public override IPolyLine2D Outline => OrientationHorizontal ? OutlineBuilder.RoundedRectangle(Width, Height, 0) : OutlineBuilder.RoundedRectangle(Height, Width, 0);
	}
}
