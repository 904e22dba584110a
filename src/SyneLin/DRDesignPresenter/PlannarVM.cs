using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>A planar item of a 3D scene (a plate): its outline polylines, label point and thickness.</summary>
	public class PlannarVM : ElementBase
	{
		public PlannarVM(IList<IPolyLine3D> polylineList, bool selected, string name, IPoint3D labelPoint, double thickness = 0)
		{
			this.Polylines = polylineList;
			this.Selected = selected;
			this.Name = name;
			this.LabelPoint = labelPoint;
			this.Thickness = thickness;
		}

		public IList<IPolyLine3D> Polylines { get; }

		public bool Selected { get; set; }

		public IPoint3D LabelPoint { get; }

		public double Thickness { get; }
	}
}
