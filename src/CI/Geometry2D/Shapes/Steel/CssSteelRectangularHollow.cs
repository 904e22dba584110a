using System;
using System.Collections.Generic;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>A rectangular hollow section centred on the origin: <see cref="Width"/> along X, <see cref="Depth"/> along Y, outer corners of radius <see cref="OuterRadius"/>.</summary>
	[Serializable]
	public class CssSteelRectangularHollow : Region2D
	{
		public double Depth { get; set; }

		public double Width { get; set; }

		/// <summary>Wall thickness.</summary>
		public double Thickness { get; set; }

		public double OuterRadius { get; set; }

		/// <summary>Inner corner radius: <see cref="OuterRadius"/> less the wall thickness, never below zero.</summary>
		public double R1 => System.Math.Max(0, OuterRadius - Thickness);

		public override IPolyLine2D Outline => OutlineBuilder.RoundedRectangle(Width, Depth, OuterRadius);

		public override IList<IPolyLine2D> Openings => new List<IPolyLine2D> { OutlineBuilder.RoundedRectangle(Width - 2 * Thickness, Depth - 2 * Thickness, OuterRadius - Thickness) };
	}
}
