using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>A straight line segment in 3D between two points.</summary>
	[Serializable]
	public class Line3D
	{
		public Line3D()
		{
		}

		public Line3D(WM.Point3D p1, WM.Point3D p2)
		{
			P1 = p1;
			P2 = p2;
		}

		public WM.Point3D P1 { get; set; }

		public WM.Point3D P2 { get; set; }

		/// <summary>The infinite line through <see cref="P1"/> towards <see cref="P2"/>.</summary>
		public StraightLine ToStraightLine()
		{
			WM.Point3D p = P1;
			WM.Vector3D d = P2 - P1;
			return new StraightLine(ref p, ref d);
		}
	}
}
