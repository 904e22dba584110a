using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>An infinite straight line: a point on it and its direction.</summary>
	[Serializable]
	public struct StraightLine
	{
		public StraightLine(ref WM.Point3D point, ref WM.Vector3D direction)
		{
			Point = point;
			Direction = direction;
		}

		public WM.Point3D Point { get; set; }

		public WM.Vector3D Direction { get; set; }

		/// <summary>The line through <paramref name="start"/> running towards <paramref name="end"/>.</summary>
		public static StraightLine CreateStraightLineFromPoints(IPoint3D start, IPoint3D end)
		{
			WM.Point3D point = start.ToMediaPoint();
			WM.Vector3D direction = end.ToMediaPoint() - point;
			return new StraightLine(ref point, ref direction);
		}

		/// <summary>Distance of <paramref name="point"/> from the line.</summary>
		public double GetDistance(ref WM.Point3D point) => WM.Vector3D.CrossProduct(point - Point, Direction).Length / Direction.Length;
	}
}
