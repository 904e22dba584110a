using CI.DataModel;
using CI.Geometry3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// A clipping box drawn in the connection scene: the model is cut to the box. Its faces lie at
	/// the given coordinates along the axes of LCS: Left/Right along X, Bottom/Top along Y, Back/Front
	/// along Z.
	/// </summary>
	public class ClippingBoxVM : ElementBase
	{
		public IMatrix44 LCS { get; set; }

		public double Front { get; set; }

		public double Back { get; set; }

		public double Left { get; set; }

		public double Right { get; set; }

		public double Top { get; set; }

		public double Bottom { get; set; }

		/// <summary>Fills the faces where the box cuts the parts.</summary>
		public bool Capping { get; set; }

		/// <summary>The box is reversed: its front and back sides swapped.</summary>
		public bool Reverse { get; set; }
	}
}
