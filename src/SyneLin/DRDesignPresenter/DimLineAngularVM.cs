using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Presentation.Scene3D;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// An angular dimension of a scene: the angle at the centre point, measured from the base point
	/// about the axis. Sizes are in model units and start at the linear dimension line's defaults;
	/// callers multiply them by the scale of their model.
	/// </summary>
	public class DimLineAngularVM : ElementBase
	{
		public DimLineAngularVM(IPoint3D centrePoint, IPoint3D basePoint, double angle, Vector3D axis)
		{
			this.CentrePoint = centrePoint;
			this.BasePoint = basePoint;
			this.Angle = angle;
			this.Axis = axis;
		}

		public IPoint3D CentrePoint { get; }

		public IPoint3D BasePoint { get; }

		/// <summary>The measured angle in radians.</summary>
		public double Angle { get; }

		public Vector3D Axis { get; }

		public double ArrowSize { get; set; } = DimLineLinearVM.DefaultArrowSize;

		public double DimensionPosition { get; set; } = DimLineLinearVM.DefaultDimensionPosition;

		public double ExtensionLineOffset { get; set; } = DimLineLinearVM.DefaultExtensionLineOffset;

		public double TextHeight { get; set; } = DimLineLinearVM.DefaultTextHeight;

		/// <summary>The width of the drawn arc and lines.</summary>
		public double PolylinesWidth { get; set; } = 1.0;
	}
}
