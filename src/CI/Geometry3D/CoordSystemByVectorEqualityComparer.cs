using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// Takes two coordinate systems as equal when each of their axes differs by at most the tolerance
	/// in every component; the origins are not compared.
	/// </summary>
	public class CoordSystemByVectorEqualityComparer : IEqualityComparer<IMatrix44>
	{
		private readonly double tolerance;

		public CoordSystemByVectorEqualityComparer(double tolerance)
		{
			this.tolerance = tolerance;
		}

		public bool Equals(IMatrix44 x, IMatrix44 y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (x == null || y == null) return false;
			return Equal(x.AxisX, y.AxisX) && Equal(x.AxisY, y.AxisY) && Equal(x.AxisZ, y.AxisZ);
		}

		// systems equal within the tolerance must share a hash code, so all share one
		public int GetHashCode(IMatrix44 obj) => 0;

		private bool Equal(Vector3D a, Vector3D b) =>
			System.Math.Abs(a.DirectionX - b.DirectionX) <= tolerance &&
			System.Math.Abs(a.DirectionY - b.DirectionY) <= tolerance &&
			System.Math.Abs(a.DirectionZ - b.DirectionZ) <= tolerance;
	}
}
