using System;

namespace CI.Geometry2D
{
	/// <summary>A solid circle centred on the origin.</summary>
	[Serializable]
	public class ShapeO : Region2D
	{
		public ShapeO()
		{
		}

		public ShapeO(double diameter)
		{
			Diameter = diameter;
		}

		public double Diameter { get; set; }

		public double Radius => Diameter / 2;

		public override IPolyLine2D Outline => OutlineBuilder.Circle(0, 0, Radius);
	}
}
