using System;

namespace CI.Geometry2D
{
	/// <summary>A solid U open at the top, its bounding box centred on the origin: a bottom slab and two side walls.</summary>
	[Serializable]
	public class ShapeU : Region2D
	{
		public ShapeU()
		{
		}

		public ShapeU(double width, double height, double bottomThickness, double leftThickness, double rightThickness)
		{
			Width = width;
			Height = height;
			BottomThickness = bottomThickness;
			LeftThickness = leftThickness;
			RightThickness = rightThickness;
		}

		public double Width { get; set; }

		public double Height { get; set; }

		public double BottomThickness { get; set; }

		public double LeftThickness { get; set; }

		public double RightThickness { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				double b = Width / 2, h = Height / 2, y = -h + BottomThickness;
				return new OutlineBuilder(-b, -h).Line(b, -h).Line(b, h).Line(b - RightThickness, h).Line(b - RightThickness, y)
					.Line(-b + LeftThickness, y).Line(-b + LeftThickness, h).Line(-b, h).Close();
			}
		}
	}
}
