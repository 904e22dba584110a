using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>An auxiliary (construction) line of a scene: polylines drawn in one colour, width and pattern.</summary>
	public class AuxiliaryLineVM : ElementBase
	{
		public AuxiliaryLineVM(IList<IPolyLine3D> polylines, Color color, float lineThickness = 1f, string name = null, LinePattern linePattern = LinePattern.Continuous)
		{
			this.Polylines = polylines;
			this.Color = color;
			this.LineThickness = lineThickness;
			this.Name = name;
			this.LinePattern = linePattern;
		}

		public IList<IPolyLine3D> Polylines { get; }

		public Color Color { get; set; }

		public float LineThickness { get; set; }

		public LinePattern LinePattern { get; set; }
	}
}
