using System.Windows;

namespace CI.Math
{
	/// <summary>Operations on 2D vectors.</summary>
	public static class Vectors
	{
		/// <summary><paramref name="v"/> turned a quarter turn anticlockwise.</summary>
		public static Vector Perpendicular(Vector v) => new Vector(-v.Y, v.X);
	}
}
