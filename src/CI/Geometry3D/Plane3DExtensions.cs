using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>Intersections and distances of planes and straight lines.</summary>
	public static class Plane3DExtensions
	{
		/// <summary>The point where <paramref name="line"/> meets <paramref name="plane"/> (NaN coordinates when parallel).</summary>
		public static WM.Point3D GetIntersection(this Plane3D plane, ref StraightLine line) => Plane3D.Intersection(plane, ref line);

		/// <summary>The point of <paramref name="line1"/> nearest to <paramref name="line2"/>: their intersection when they meet (NaN coordinates when parallel).</summary>
		public static WM.Point3D GetIntersection(ref StraightLine line1, ref StraightLine line2)
		{
			WM.Vector3D d1 = line1.Direction, d2 = line2.Direction, w = line1.Point - line2.Point;
			double a = WM.Vector3D.DotProduct(d1, d1), b = WM.Vector3D.DotProduct(d1, d2), c = WM.Vector3D.DotProduct(d2, d2);
			double d = WM.Vector3D.DotProduct(d1, w), e = WM.Vector3D.DotProduct(d2, w);
			double denominator = a * c - b * b;
			if (System.Math.Abs(denominator) <= 1e-12 * a * c)
			{
				return new WM.Point3D(double.NaN, double.NaN, double.NaN);
			}

			return line1.Point + d1 * ((b * e - c * d) / denominator);
		}

		/// <summary>Signed distance of <paramref name="point"/> from <paramref name="plane"/>, positive on the side its normal points to.</summary>
		public static double GetPointDistance(this Plane3D plane, IPoint3D point) => plane.GetSignedDistance(point);

		/// <summary>Signed distance of <paramref name="point"/> from <paramref name="plane"/>, positive on the side its normal points to.</summary>
		public static double GetPointDistance(this Plane3D plane, ref WM.Point3D point) => plane.GetSignedDistance(GeomOperation.ToIndoPoint3D(point));
	}
}
