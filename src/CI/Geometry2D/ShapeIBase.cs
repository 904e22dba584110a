using System;

namespace CI.Geometry2D
{
	/// <summary>A solid I with flanges of their own widths and thicknesses, its bounding box centred on the origin; fillets between the web and the flanges.</summary>
	[Serializable]
	public class ShapeIBase : Region2D
	{
		public ShapeIBase()
		{
		}

		public ShapeIBase(double topWidth, double bottomWidth, double depth, double topFlangeThickness, double bottomFlangeThickness, double webThickness, double topFilletRadius, double bottomFilletRadius)
		{
			TopWidth = topWidth;
			BottomWidth = bottomWidth;
			Depth = depth;
			TopFlangeThickness = topFlangeThickness;
			BottomFlangeThickness = bottomFlangeThickness;
			WebThickness = webThickness;
			TopFilletRadius = topFilletRadius;
			BottomFilletRadius = bottomFilletRadius;
		}

		public double TopWidth { get; set; }

		public double BottomWidth { get; set; }

		public double Depth { get; set; }

		public double TopFlangeThickness { get; set; }

		public double BottomFlangeThickness { get; set; }

		public double WebThickness { get; set; }

		public double TopFilletRadius { get; set; }

		public double BottomFilletRadius { get; set; }

		public double Height { get => Depth; set => Depth = value; }

		public double TopFlangeWidth { get => TopWidth; set => TopWidth = value; }

		public double BottomFlangeWidth { get => BottomWidth; set => BottomWidth = value; }

		public double TopFlangeRadius { get => TopFilletRadius; set => TopFilletRadius = value; }

		public double BottomFlangeRadius { get => BottomFilletRadius; set => BottomFilletRadius = value; }

		public override IPolyLine2D Outline
		{
			get
			{
				double t = TopWidth / 2, b = BottomWidth / 2, h = Depth / 2, w = WebThickness / 2;
				double ft = h - TopFlangeThickness, fb = -h + BottomFlangeThickness, rt = TopFilletRadius, rb = BottomFilletRadius;
				return new OutlineBuilder(-b, -h)
					.Line(b, -h).Line(b, fb).Line(w + rb, fb).Arc(w, fb + rb, w + rb, fb + rb)
					.Line(w, ft - rt).Arc(w + rt, ft, w + rt, ft - rt).Line(t, ft).Line(t, h)
					.Line(-t, h).Line(-t, ft).Line(-w - rt, ft).Arc(-w, ft - rt, -w - rt, ft - rt)
					.Line(-w, fb + rb).Arc(-w - rb, fb, -w - rb, fb + rb).Line(-b, fb)
					.Close();
			}
		}
	}
}
