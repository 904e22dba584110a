using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections
{
	/// <summary>
	/// Geometry helpers of the connection commands: conversions between CI and Media3D points and
	/// vectors, plane operations and tolerance comparisons.
	/// </summary>
	public static class GeometryTools
	{
		public static WM.Point3D PointToMedia3D(IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

		public static Point3D Media3DToPoint(WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

		public static IPoint3D ToIPoint3D(WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

		public static WM.Vector3D VectorToMedia3D(Vector3D vector) => new WM.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

		public static Vector3D VectorFromMedia3D(WM.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

		/// <summary>Signed distance of the point from the plane (positive on the side of its normal).</summary>
		public static double GetDistance(Plane3D plane, IPoint3D point) => plane.GetSignedDistance(point);

		public static double GetDistance(Plane3D plane, WM.Point3D point) => plane.GetSignedDistance(Media3DToPoint(point));

		/// <summary>The point where the line meets the plane (NaN coordinates when parallel).</summary>
		public static WM.Point3D GetIntersection(Plane3D plane, ref StraightLine line) => Plane3D.Intersection(plane, ref line);

		/// <summary>The point where the line carrying the segment meets the plane.</summary>
		public static WM.Point3D GetIntersection(Plane3D plane, ISegment3D segment) => GeomOperation.GetIntersection(plane, segment);

		/// <summary>Projects the point onto the plane along the direction.</summary>
		public static WM.Point3D ProjectPointToPlane(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);

		public static Plane3D CreatePlaneFromPointVector(WM.Point3D point, WM.Vector3D normal) => new Plane3D(point, normal);

		public static IPoint3D TransformToLCS(IMatrix44 lcs, IPoint3D point) => lcs.TransformToLCS(point);

		public static bool AreEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool IsEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool EpsilonEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool IsZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

		public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

		public static bool IsLessOrEqual(double a, double b, double tolerance) => a - b <= tolerance;

		public static bool IsNaN(IPoint3D point) => double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsNaN(point.Z);

		public static bool IsInfinity(WM.Point3D point) => double.IsInfinity(point.X) || double.IsInfinity(point.Y) || double.IsInfinity(point.Z);

		public static double DotProduct(Vector3D a, Vector3D b) => a | b;

		public static Vector3D CrossProduct(Vector3D a, Vector3D b) => a * b;

		/// <summary>Vector from <paramref name="b"/> to <paramref name="a"/>.</summary>
		public static Vector3D Subtract(IPoint3D a, IPoint3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

		/// <summary>Angle between the vectors in radians (0..PI).</summary>
		public static double GetAngle(Vector3D a, Vector3D b) => GeomOperation.GetAngle(a, b);

		public static bool AreParallel(Vector3D a, Vector3D b, double tolerance) => GeomOperation.IsParallel(a, b, tolerance);

		/// <summary>True when the three directions lie in one plane (their triple product is zero).</summary>
		public static bool AreCoplanar(Vector3D a, Vector3D b, Vector3D c, double tolerance = 1e-6) => Math.Abs(a.Normalize | (b.Normalize * c.Normalize)) <= tolerance;

		/// <summary>
		/// Position of <paramref name="point"/> projected on the line begin-end, as a fraction of the
		/// segment length (0 at begin, 1 at end).
		/// </summary>
		public static double GetRelativePosition(ref WM.Point3D begin, ref WM.Point3D end, ref WM.Point3D point)
		{
			WM.Vector3D dir = end - begin;
			double lengthSquared = dir.LengthSquared;
			return lengthSquared == 0 ? 0 : WM.Vector3D.DotProduct(point - begin, dir) / lengthSquared;
		}

		public static IntersectionResults GetPointPosition(IPolyLine3D polygon, IPoint3D point, double tolerance, double planeTolerance, bool projectToPlane)
			=> GeomOperation.GetPointPosition(polygon, point, tolerance, planeTolerance, projectToPlane);

		public static IPolyLine2D ConvertTo2D(IPolyLine3D polyline, IMatrix44 lcs) => GeomOperation.ConvertTo2D(polyline, lcs);

		public static IPolyLine3D ConvertTo3D(IPolyLine2D polyline, IMatrix44 lcs) => GeomOperation.ConvertTo3D(polyline, lcs);

		/// <summary>The region (outline and openings) in the 2D frame of <paramref name="lcs"/>.</summary>
		public static IRegion2D ConvertTo2D(IRegion3D region, IMatrix44 lcs) => new Region2D(ConvertTo2D(region.Outline, lcs), System.Linq.Enumerable.Select(region.Openings, o => ConvertTo2D(o, lcs)));

		/// <summary>The polygon in the XY plane of <paramref name="lcs"/> (local Z dropped).</summary>
		public static IPolygon2D ConvertToPolygon2D(Polygon3D polygon, IMatrix44 lcs)
		{
			var result = new Polygon2D(polygon.Count);
			foreach (WM.Point3D p in polygon)
			{
				WM.Point3D local = lcs.TransformToLCS(p);
				result.Add(new System.Windows.Point(local.X, local.Y));
			}

			return result;
		}

		/// <summary>The polygon's points mapped by <paramref name="toLocal"/> into the frame of <paramref name="lcs"/>, joined in order, in global coordinates.</summary>
		public static IPolyLine3D ConvertTo3D(IPolygon2D polygon, Func<double, double, IPoint3D> toLocal, IMatrix44 lcs)
		{
			var result = new PolyLine3D();
			for (int i = 1; i < polygon.Count; i++)
				result.Add(new LineSegment3D(lcs.TransformToGCS(toLocal(polygon[i - 1].X, polygon[i - 1].Y)), lcs.TransformToGCS(toLocal(polygon[i].X, polygon[i].Y))));

			return result;
		}

		/// <summary>The polygon lying in the XY plane of <paramref name="lcs"/>, in global coordinates.</summary>
		public static IPolyLine3D ToPolyLine3D(IPolygon2D polygon, IMatrix44 lcs) => ConvertTo3D(polygon, (x, y) => new Point3D(x, y, 0), lcs);

		/// <summary>The line segments parallel to <paramref name="direction"/>.</summary>
		public static IList<ILineSegment3D> GetParallelSegments(IEnumerable<ISegment3D> segments, WM.Vector3D direction)
			=> segments.OfType<ILineSegment3D>().Where(s => GeomOperation.IsParallel(Subtract(s.EndPoint, s.StartPoint), VectorFromMedia3D(direction), 1e-6)).ToList();

		/// <summary>The segment nearest to <paramref name="point"/> (distance to the segment, ends included).</summary>
		public static ILineSegment3D GetNearestSegment(IEnumerable<ILineSegment3D> segments, WM.Point3D point)
			=> segments.OrderBy(s =>
			{
				WM.Point3D begin = PointToMedia3D(s.StartPoint), end = PointToMedia3D(s.EndPoint);
				double t = Math.Max(0, Math.Min(1, GetRelativePosition(ref begin, ref end, ref point)));
				return (begin + t * (end - begin) - point).Length;
			}).FirstOrDefault();

		/// <summary>The segments whose both ends lie within <paramref name="tolerance"/> of the plane.</summary>
		public static IList<ISegment3D> GetSegmentsInPlane(IEnumerable<ISegment3D> segments, Plane3D plane, double tolerance)
			=> segments.Where(s => IsZero(GetDistance(plane, s.StartPoint), tolerance) && IsZero(GetDistance(plane, s.EndPoint), tolerance)).ToList();

		/// <summary>The segment whose mid point is nearest to the plane.</summary>
		public static ISegment3D GetSegmentClosestToPlane(IEnumerable<ISegment3D> segments, Plane3D plane)
			=> segments.OrderBy(s => Math.Abs(GetDistance(plane, new Point3D((s.StartPoint.X + s.EndPoint.X) / 2, (s.StartPoint.Y + s.EndPoint.Y) / 2, (s.StartPoint.Z + s.EndPoint.Z) / 2)))).FirstOrDefault();
	}
}
