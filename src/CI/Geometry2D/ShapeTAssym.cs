using System;

namespace CI.Geometry2D
{
	/// <summary>The dimensions of a T-shaped slab over a rib: <see cref="Width"/>, <see cref="Height"/>, the flange thicknesses and the <see cref="RibThickness"/>.</summary>
	[Serializable]
	public class ShapeTAssym : Region2D
	{
		public double Width { get; set; }

		public double Height { get; set; }

		public double TopFlangeThickness { get; set; }

		public double BottomFlangeThickness { get; set; }

		public double RibThickness { get; set; }
	}
}
