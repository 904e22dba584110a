using System.Windows;
using CI.Geometry3D;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRModel3DPresenter
	{
		/// <summary>The 3D point at the given 2D point and height <paramref name="z"/>.</summary>
		private static Point3D GetPoint3D(Point point, double z) => new Point3D(point.X, point.Y, z);
	}
}
