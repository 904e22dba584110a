using System;

namespace CI.Geometry2D
{
	/// <summary>A solid L mirrored from <see cref="ShapeL"/>, its bounding box centred on the origin: a web of <see cref="Width"/> by <see cref="Height"/> on the right, a bottom flange of <see cref="HorizontalEdgeWidth"/> by <see cref="HorizontalEdgeHeight"/>.</summary>
	[Serializable]
	public class ShapeLl : Region2D
	{
		public ShapeLl()
		{
		}

		public ShapeLl(double height, double horizontalEdgeWidth, double horizontalEdgeHeight, double width)
		{
			Height = height;
			HorizontalEdgeWidth = horizontalEdgeWidth;
			HorizontalEdgeHeight = horizontalEdgeHeight;
			Width = width;
		}

		public double Height { get; set; }

		/// <summary>Thickness of the web.</summary>
		public double Width { get; set; }

		/// <summary>Width of the flange (the whole width of the L).</summary>
		public double HorizontalEdgeWidth { get; set; }

		/// <summary>Thickness of the flange.</summary>
		public double HorizontalEdgeHeight { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				double b = HorizontalEdgeWidth / 2, h = Height / 2, x = b - Width, y = -h + HorizontalEdgeHeight;
				return new OutlineBuilder(-b, -h).Line(b, -h).Line(b, h).Line(x, h).Line(x, y).Line(-b, y).Close();
			}
		}
	}
}
