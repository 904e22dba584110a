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
	}
}
