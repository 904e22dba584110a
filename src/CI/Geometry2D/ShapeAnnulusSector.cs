using System;
using static System.Math;

namespace CI.Geometry2D
{
	/// <summary>A sector of an annulus about the origin, symmetric about the y axis: each arc is drawn in two halves, so the outline has six vertices
	/// (outer right, outer middle, outer left, inner left, inner middle, inner right).</summary>
	[Serializable]
	public class ShapeAnnulusSector : Region2D
	{
		public double OuterRadius { get; set; }

		public double InnerRadius { get; set; }

		/// <summary>Opening angle of the sector in radians.</summary>
		public double Angle { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				double a = PI / 2 - Angle / 2, b = PI / 2 + Angle / 2, ro = OuterRadius, ri = InnerRadius;
				return new OutlineBuilder(ro * Cos(a), ro * Sin(a))
					.Arc(0, ro, 0, 0).Arc(ro * Cos(b), ro * Sin(b), 0, 0)
					.Line(ri * Cos(b), ri * Sin(b))
					.Arc(0, ri, 0, 0).Arc(ri * Cos(a), ri * Sin(a), 0, 0)
					.Close();
			}
		}
	}
}
