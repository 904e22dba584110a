using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A node of the structure shown in the 3D scene: its point, the system it is drawn in and its
	/// label (Name).
	/// </summary>
	public class StructureNodeVM : ElementBase
	{
		public IPoint3D Point { get; set; }

		public IMatrix44 Transformation { get; set; }
	}
}
