using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// A small box drawn in the 3D scene at a connection point, marking a connection (for
	/// instance one that holds no beams, plates or operations yet).
	/// </summary>
	public class ConnectionCube : ElementBase
	{
		/// <summary>The point the box is centred on.</summary>
		public IPoint3D Position { get; set; }

		/// <summary>False hides the box in the scene.</summary>
		public bool IsVisible { get; set; } = true;

		/// <summary>True draws the marker flat (as 2D), for a connection whose position cannot be adjusted.</summary>
		public bool Is2D { get; set; }
	}
}
