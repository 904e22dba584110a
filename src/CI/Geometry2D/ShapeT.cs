using System;

namespace CI.Geometry2D
{
	/// <summary>A solid T, its bounding box centred on the origin: flange on top along X, web below along Y.</summary>
	[Serializable]
	public class ShapeT : Region2D
	{
		public ShapeT()
		{
		}

		public ShapeT(double width, double height, double flangeThickness, double webThickness)
		{
			Width = width;
			Height = height;
			FlangeThickness = flangeThickness;
			WebThickness = webThickness;
		}

		public double Width { get; set; }

		public double Height { get; set; }

		public double FlangeThickness { get; set; }

		public double WebThickness { get; set; }

		/// <summary>The flange thickness under the name the solid-T editor reads it by.</summary>
		public double TopFlangeWidth { get => FlangeThickness; set => FlangeThickness = value; }

		/// <summary>The web thickness under the name the solid-T editor reads it by.</summary>
		public double WallWidth { get => WebThickness; set => WebThickness = value; }

		public override IPolyLine2D Outline
		{
			get
			{
				double b = Width / 2, h = Height / 2, w = WebThickness / 2, f = h - FlangeThickness;
				return new OutlineBuilder(-w, -h).Line(w, -h).Line(w, f).Line(b, f).Line(b, h).Line(-b, h).Line(-b, f).Line(-w, f).Close();
			}
		}
	}
}
