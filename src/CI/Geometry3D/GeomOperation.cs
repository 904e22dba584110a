using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using WM = System.Windows.Media.Media3D;
using WPoint = System.Windows.Point;

namespace CI.Geometry3D
{
	/// <summary>Operations on 3D points, vectors, segments, polylines and planes.</summary>
	public static partial class GeomOperation
	{
		public static Point3D ToPoint3D(this IPoint3D point) => point as Point3D ?? new Point3D(point);

		public static WM.Point3D ToMediaPoint(this IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

		public static WM.Vector3D ToMediaVector(this Vector3D v) => new WM.Vector3D(v.DirectionX, v.DirectionY, v.DirectionZ);

		public static Point3D ToIndoPoint3D(this WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

		public static Vector3D ToIndoVector3D(WM.Vector3D v) => new Vector3D(v.X, v.Y, v.Z);

		public static IPoint3D ToIPoint3D(this WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

		/// <summary>The position vector of a point.</summary>
		public static Vector3D ToVector(IPoint3D point) => new Vector3D(point);

		/// <summary>The position vector of a point.</summary>
		public static Vector3D ToVector3D(IPoint3D point) => new Vector3D(point);

		public static Point3D Clone(this IPoint3D point) => new Point3D(point);

		public static double GetX(this IPoint3D point) => point.X;

		public static double GetY(this IPoint3D point) => point.Y;

		public static double GetZ(this IPoint3D point) => point.Z;

		public static void SetX(this IPoint3D point, double x) => point.X = x;

		public static void SetY(this IPoint3D point, double y) => point.Y = y;

		public static void SetZ(this IPoint3D point, double z) => point.Z = z;

		public static void CopyCoordinates(IPoint3D source, IPoint3D target)
		{
			target.X = source.X;
			target.Y = source.Y;
			target.Z = source.Z;
		}

		public static IPoint3D Add(IPoint3D point, Vector3D v) => new Point3D(point.X + v.DirectionX, point.Y + v.DirectionY, point.Z + v.DirectionZ);

		public static IPoint3D Add(IPoint3D a, IPoint3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

		/// <summary>The vector from <paramref name="b"/> to <paramref name="a"/>.</summary>
		public static Vector3D Subtract(this IPoint3D a, IPoint3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

		/// <summary>A new point: <paramref name="point"/> moved by <paramref name="v"/>.</summary>
		public static IPoint3D Move(this IPoint3D point, Vector3D v) => Add(point, v);

		public static IList<ISegment3D> GetSegments(this IPolyLine3D polyline) => polyline.Segments;

		/// <summary>Moves every point of <paramref name="polyline"/> by <paramref name="v"/>, in place.</summary>
		public static void Move(IPolyLine3D polyline, Vector3D v) => Translate(polyline, v);

		/// <summary>Moves every point of <paramref name="polyline"/> by <paramref name="v"/>, in place.</summary>
		public static void Translate(this IPolyLine3D polyline, Vector3D v)
		{
			foreach (IPoint3D p in GetPoints(polyline))
			{
				p.X += v.DirectionX;
				p.Y += v.DirectionY;
				p.Z += v.DirectionZ;
			}
		}

		/// <summary>Moves <paramref name="point"/> by <paramref name="v"/>, in place.</summary>
		public static void Translate(this IPoint3D point, Vector3D v)
		{
			point.X += v.DirectionX;
			point.Y += v.DirectionY;
			point.Z += v.DirectionZ;
		}

		public static double Distance(this IPoint3D a, IPoint3D b)
		{
			double dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
			return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		/// <summary>The point at <paramref name="relativePosition"/> (0 at <paramref name="start"/>, 1 at <paramref name="end"/>) on the line through both.</summary>
		public static Point3D GetLinearPoint(IPoint3D start, IPoint3D end, double relativePosition)
		{
			return new Point3D(start.X + relativePosition * (end.X - start.X), start.Y + relativePosition * (end.Y - start.Y), start.Z + relativePosition * (end.Z - start.Z));
		}

		/// <summary>Distance of <paramref name="point"/> from the nearest point of <paramref name="segment"/>.</summary>
		public static double Distance(ILineSegment3D segment, IPoint3D point)
		{
			IPoint3D a = segment.StartPoint, b = segment.EndPoint;
			double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
			double len2 = ux * ux + uy * uy + uz * uz;
			double t = len2 > 0 ? System.Math.Max(0, System.Math.Min(1, ((point.X - a.X) * ux + (point.Y - a.Y) * uy + (point.Z - a.Z) * uz) / len2)) : 0;
			return Distance(new Point3D(a.X + t * ux, a.Y + t * uy, a.Z + t * uz), point);
		}

		public static bool IsEqual(this IPoint3D a, IPoint3D b, double tolerance) => Distance(a, b) <= tolerance;

		/// <summary>Distance between two mesh nodes.</summary>
		public static double DistToPlane(this IPoint3D a, IPoint3D b) => Distance(a, b);

		public static bool IsEqual(double a, double b, double tolerance) => System.Math.Abs(a - b) <= tolerance;

		public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

		public static bool IsNaN(this WM.Point3D point) => double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsNaN(point.Z);

		/// <summary>True when <paramref name="point"/> is the zero point: each coordinate within <paramref name="tolerance"/> of 0.</summary>
		public static bool IsNull(this WM.Point3D point, double tolerance = 1e-10) => IsZero(point.X, tolerance) && IsZero(point.Y, tolerance) && IsZero(point.Z, tolerance);

		/// <summary>Where the foot of <paramref name="point"/> lies on the line from <paramref name="start"/> to <paramref name="end"/>: 0 at start, 1 at end.</summary>
		public static double GetCoeff(this WM.Point3D start, ref WM.Point3D end, ref WM.Point3D point)
		{
			WM.Vector3D d = end - start;
			return WM.Vector3D.DotProduct(point - start, d) / d.LengthSquared;
		}

		public static bool IsParallel(Vector3D a, Vector3D b, double tolerance) => (a.Normalize * b.Normalize).Magnitude <= tolerance;

		public static bool IsParallel(WM.Vector3D a, WM.Vector3D b, double tolerance = 1e-6) => IsParallel(ToIndoVector3D(a), ToIndoVector3D(b), tolerance);

		public static double DotProduct(Vector3D a, Vector3D b) => a | b;

		/// <summary>Lifts a planar point onto the XY plane (Z = 0).</summary>
		public static WM.Point3D To3D_XY(WPoint point) => new WM.Point3D(point.X, point.Y, 0);

		/// <summary>Text of the vector's components rounded to the given decimals ("x;y;z", invariant culture).</summary>
		public static string Format(Vector3D v, int decimals) =>
			string.Join(";", new[] { v.DirectionX, v.DirectionY, v.DirectionZ }.Select(c => (System.Math.Round(c, decimals) + 0.0).ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture)));

		public static Vector3D CrossProduct(Vector3D a, Vector3D b) => a * b;

		/// <summary>Turns <paramref name="v"/> by <paramref name="angle"/> (radians, right hand) about <paramref name="axis"/> (Rodrigues).</summary>
		public static Vector3D Rotate(Vector3D v, Vector3D axis, double angle)
		{
			Vector3D k = axis.Normalize;
			double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
			return v * c + (k * v) * s + k * ((k | v) * (1 - c));
		}

		/// <summary>Turns <paramref name="point"/> by <paramref name="angle"/> (radians, right hand) about the axis through <paramref name="centre"/> along <paramref name="axis"/>.</summary>
		public static Point3D Rotate(IPoint3D point, IPoint3D centre, Vector3D axis, double angle) => centre + Rotate(Subtract(point, centre), axis, angle);

		/// <summary>Unit direction of a segment, from its start to its end (the chord for an arc).</summary>
		public static Vector3D GetDirection(this ISegment3D segment) => Subtract(segment.EndPoint, segment.StartPoint).Normalize;

		/// <summary>Unit direction from <paramref name="from"/> to <paramref name="to"/>.</summary>
		public static Vector3D GetDirection(Vector3D from, Vector3D to) => (to - from).Normalize;

		public static Point3D GetMidPoint(IPoint3D a, IPoint3D b) => new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);

		/// <summary>The point halfway between <paramref name="a"/> and <paramref name="b"/>.</summary>
		public static WM.Point3D GetMidPoint(ref WM.Point3D a, ref WM.Point3D b) => new WM.Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);

		/// <summary>The points of a polyline: the start of each segment, the middle point of each arc and the end of the last one.</summary>
		public static IEnumerable<IPoint3D> GetPoints(IPolyLine3D polyline)
		{
			var seen = new HashSet<IPoint3D>();
			foreach (ISegment3D segment in polyline.Segments)
			{
				foreach (IPoint3D p in segment is IArcSegment3D arc ? new[] { arc.StartPoint, arc.IntermedPoint, arc.EndPoint } : new[] { segment.StartPoint, segment.EndPoint })
				{
					if (p != null && seen.Add(p))
					{
						yield return p;
					}
				}
			}
		}

		public static double GetLength(this ISegment3D segment)
		{
			if (segment is IArcSegment3D arc && TryGetArc(arc, out _, out double radius, out double sweep, out _, out _))
			{
				return radius * sweep;
			}

			return Distance(segment.StartPoint, segment.EndPoint);
		}

		/// <summary>Length of <paramref name="segment"/>; <paramref name="pointOnSegment"/> is left as given.</summary>
		public static double GetLength(ISegment3D segment, ref IPoint3D pointOnSegment) => GetLength(segment);

		public static double GetLength(this IPolyLine3D polyline) => polyline.Segments.Sum(s => GetLength(s));

		/// <summary>The point at <paramref name="relativePosition"/> (0 start, 1 end) along a segment.</summary>
		public static IPoint3D GetPointOnSegment(ISegment3D segment, double relativePosition)
		{
			if (segment is IArcSegment3D arc && TryGetArc(arc, out Point3D centre, out double radius, out double sweep, out Vector3D u, out Vector3D w))
			{
				double a = sweep * relativePosition;
				return centre + (u * System.Math.Cos(a) + w * System.Math.Sin(a)) * radius;
			}

			return Add(segment.StartPoint, Subtract(segment.EndPoint, segment.StartPoint) * relativePosition);
		}

		/// <summary>The point at <paramref name="relativePosition"/> (0 start, 1 end) of the length of a polyline.</summary>
		public static IPoint3D GetPointOnPolyLine(this IPolyLine3D polyline, double relativePosition)
		{
			double total = GetLength(polyline), target = relativePosition * total, run = 0;
			ISegment3D last = null;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				if (run + length >= target && length > 0)
				{
					return GetPointOnSegment(segment, (target - run) / length);
				}

				run += length;
				last = segment;
			}

			return last == null ? null : new Point3D(last.EndPoint);
		}

		/// <summary>Whether <paramref name="point"/> lies on the straight <paramref name="segment"/> within <paramref name="tolerance"/>.</summary>
		public static bool IsOnTheSegment(this IPoint3D point, ISegment3D segment, double tolerance) => IsPointOnSegment(point, segment.StartPoint, segment.EndPoint, tolerance);

		/// <summary>Whether two segments have the same end points (and, for arcs, the same intermediate point) within <paramref name="tolerance"/>.</summary>
		public static bool IsEqual(this ISegment3D a, ISegment3D b, double tolerance = 1e-6)
		{
			if (!IsEqual(a.StartPoint, b.StartPoint, tolerance) || !IsEqual(a.EndPoint, b.EndPoint, tolerance))
			{
				return false;
			}

			IArcSegment3D arcA = a as IArcSegment3D;
			IArcSegment3D arcB = b as IArcSegment3D;
			if (arcA == null || arcB == null)
			{
				return arcA == null && arcB == null;
			}

			return IsEqual(arcA.IntermedPoint, arcB.IntermedPoint, tolerance);
		}

		/// <summary>Whether <paramref name="point"/> lies on a straight segment within <paramref name="tolerance"/>.</summary>
		public static bool IsPointOnSegment(IPoint3D point, IPoint3D start, IPoint3D end, double tolerance)
		{
			Vector3D d = Subtract(end, start);
			double length = d.Magnitude;
			if (length <= tolerance)
			{
				return Distance(point, start) <= tolerance;
			}

			double t = (Subtract(point, start) | d) / (length * length);
			if (t * length < -tolerance || (t - 1) * length > tolerance)
			{
				return false;
			}

			return Distance(point, Add(start, d * t)) <= tolerance;
		}

		/// <summary>Moves every point of <paramref name="polyline"/> by <paramref name="matrix"/> (<see cref="IMatrix44.Transform(IPoint3D)"/>).</summary>
		public static void Transform(this IPolyLine3D polyline, IMatrix44 matrix)
		{
			foreach (ISegment3D segment in polyline.Segments)
			{
				segment.StartPoint = matrix.Transform(segment.StartPoint);
				if (segment is IArcSegment3D arc)
				{
					arc.IntermedPoint = matrix.Transform(arc.IntermedPoint);
				}

				segment.EndPoint = matrix.Transform(segment.EndPoint);
			}
		}

		/// <summary>A copy of <paramref name="polyline"/> made of straight segments only: each arc is divided into <paramref name="arcDivisions"/> equal parts.</summary>
		public static PolyLine3D ToPolyline(this IPolyLine3D polyline, int arcDivisions)
		{
			var result = new PolyLine3D();
			foreach (ISegment3D segment in polyline.Segments)
			{
				IArcSegment3D arc = segment as IArcSegment3D;
				if (arc == null || arcDivisions < 1)
				{
					result.Add(new LineSegment3D(new Point3D(segment.StartPoint), new Point3D(segment.EndPoint)));
					continue;
				}

				Vector3D a = Subtract(arc.StartPoint, arc.EndPoint);
				Vector3D b = Subtract(arc.IntermedPoint, arc.EndPoint);
				Vector3D axb = a * b;
				double axb2 = axb | axb;
				if (axb2 < 1e-24)
				{
					result.Add(new LineSegment3D(new Point3D(arc.StartPoint), new Point3D(arc.EndPoint)));
					continue;
				}

				// Centre of the circle through start, intermediate and end point.
				Vector3D toCentre = (((b * (a | a)) - (a * (b | b))) * axb) / (2.0 * axb2);
				IPoint3D centre = Add(arc.EndPoint, toCentre);
				Vector3D normal = (Subtract(arc.IntermedPoint, arc.StartPoint) * Subtract(arc.EndPoint, arc.IntermedPoint)).Normalize;
				Vector3D u = Subtract(arc.StartPoint, centre);
				Vector3D w = Subtract(arc.EndPoint, centre);
				double sweep = System.Math.Atan2((u * w) | normal, u | w);
				if (sweep <= 0)
				{
					sweep += 2 * System.Math.PI;
				}

				Vector3D v = normal * u;
				IPoint3D previous = new Point3D(arc.StartPoint);
				for (int i = 1; i <= arcDivisions; i++)
				{
					IPoint3D next;
					if (i == arcDivisions)
					{
						next = new Point3D(arc.EndPoint);
					}
					else
					{
						double phi = sweep * i / arcDivisions;
						next = Add(centre, (u * System.Math.Cos(phi)) + (v * System.Math.Sin(phi)));
					}

					result.Add(new LineSegment3D(previous, next));
					previous = next;
				}
			}

			return result;
		}

		/// <summary>Coordinates of a global point in <paramref name="lcs"/>.</summary>
		public static WM.Point3D TransformToLCS(this IMatrix44 lcs, WM.Point3D point) => lcs.TransformToLCS(ToIndoPoint3D(point)).ToMediaPoint();

		public static WM.Vector3D TransformToLCS(this IMatrix44 lcs, WM.Vector3D vector) => lcs.TransformToLCS(ToIndoVector3D(vector)).ToMediaVector();

		/// <summary>Coordinates of a global point in <paramref name="lcs"/>.</summary>
		public static IPoint3D TransformToLCS(IMatrix44 lcs, IPoint3D point) => lcs.TransformToLCS(point);

		/// <summary>Global coordinates of a point given in <paramref name="lcs"/>.</summary>
		public static IPoint3D TransformToGCS(IMatrix44 lcs, IPoint3D point) => lcs.TransformToGCS(point);

		/// <summary>Maps every point of a global polyline into <paramref name="lcs"/>, in place.</summary>
		public static void TransformToLCS(IMatrix44 lcs, IPolyLine3D polyline)
		{
			foreach (IPoint3D p in GetPoints(polyline).ToList())
			{
				CopyCoordinates(lcs.TransformToLCS(p), p);
			}
		}

		/// <summary>Maps every point of a polyline given in <paramref name="lcs"/> to global coordinates, in place.</summary>
		public static void TransformToGCS(IMatrix44 lcs, IPolyLine3D polyline)
		{
			foreach (IPoint3D p in GetPoints(polyline).ToList())
			{
				CopyCoordinates(lcs.TransformToGCS(p), p);
			}
		}

		/// <summary>Maps the outline and openings of a region given in <paramref name="lcs"/> to global coordinates, in place.</summary>
		public static void UpdateRegion(IMatrix44 lcs, IRegion3D region)
		{
			TransformToGCS(lcs, region.Outline);
			foreach (IPolyLine3D opening in region.Openings)
			{
				TransformToGCS(lcs, opening);
			}
		}

		/// <summary>A global <paramref name="plane"/> expressed in <paramref name="lcs"/>.</summary>
		public static Plane3D ToLocal(this IMatrix44 lcs, Plane3D plane) => new Plane3D(lcs.TransformToLCS(plane.PointOnPlane), lcs.TransformToLCS(plane.NormalVector));

		/// <summary>The polyline in the XY plane of <paramref name="lcs"/> (local Z dropped).</summary>
		public static IPolyLine2D ConvertTo2D(IPolyLine3D polyline, IMatrix44 lcs)
		{
			var result = new PolyLine2D();
			WPoint To2D(IPoint3D p)
			{
				IPoint3D l = lcs.TransformToLCS(p);
				return new WPoint(l.X, l.Y);
			}

			bool first = true;
			foreach (ISegment3D segment in polyline.Segments)
			{
				if (first)
				{
					result.StartPoint = To2D(segment.StartPoint);
					first = false;
				}

				if (segment is IArcSegment3D arc)
				{
					result.Segments.Add(new CircularArcSegment2D(To2D(arc.EndPoint), To2D(arc.IntermedPoint)));
				}
				else
				{
					result.Segments.Add(new LineSegment2D(To2D(segment.EndPoint)));
				}
			}

			return result;
		}

		public static IPolyLine2D ConvertTo2D(IMatrix44 lcs, IPolyLine3D polyline) => ConvertTo2D(polyline, lcs);

		/// <summary>Where <paramref name="point"/> projects onto <paramref name="segment"/>: <paramref name="relativePosition"/> (0 start, 1 end); true when the point lies on it within <paramref name="distanceTolerance"/>.</summary>
		public static bool GetRelativePosition(ISegment3D segment, IPoint3D point, out double relativePosition, double lengthTolerance, double distanceTolerance, bool allowOutside)
		{
			relativePosition = 0;
			double length = GetLength(segment);
			if (length <= lengthTolerance)
			{
				return Distance(point, segment.StartPoint) <= distanceTolerance;
			}

			if (segment is IArcSegment3D arc && TryGetArc(arc, out Point3D centre, out double radius, out double sweep, out Vector3D u, out Vector3D w))
			{
				Vector3D e = Subtract(point, centre);
				double a = System.Math.Atan2(e | w, e | u);
				relativePosition = (a < 0 ? a + 2 * System.Math.PI : a) / sweep;
			}
			else
			{
				Vector3D d = Subtract(segment.EndPoint, segment.StartPoint);
				relativePosition = (Subtract(point, segment.StartPoint) | d) / (length * length);
			}

			double slack = lengthTolerance / length;
			if (!allowOutside && (relativePosition < -slack || relativePosition > 1 + slack))
			{
				return false;
			}

			return Distance(point, GetPointOnSegment(segment, relativePosition)) <= distanceTolerance;
		}

		/// <summary>Where <paramref name="point"/> lies along <paramref name="polyline"/>, as a share (0 start, 1 end) of its length; false when it is off the polyline by more than <paramref name="tolerance"/>.</summary>
		public static bool GetRelativePosition(IPolyLine3D polyline, IPoint3D point, out double relativePosition, double tolerance)
		{
			relativePosition = 0;
			double total = GetLength(polyline), run = 0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				if (GetRelativePosition(segment, point, out double onSegment, tolerance, tolerance, false))
				{
					relativePosition = total > 0 ? (run + System.Math.Max(0, System.Math.Min(1, onSegment)) * length) / total : 0;
					return true;
				}

				run += length;
			}

			return false;
		}

		/// <summary><see cref="GetRelativePosition(IPolyLine3D, IPoint3D, out double, double)"/> as an extension.</summary>
		public static bool IsOnTheLine(this IPolyLine3D polyline, IPoint3D point, ref double relativePosition, double tolerance) => GetRelativePosition(polyline, point, out relativePosition, tolerance);

		public static IPoint3D[] PointsArray(this IPolyLine3D polyline) => GetPoints(polyline).ToArray();

		public static double CalculatingLengthOfLine(this IPolyLine3D polyline) => GetLength(polyline);

		/// <summary>The vector from <paramref name="from"/> to <paramref name="point"/>.</summary>
		public static Vector3D GetVectorFrom(this IPoint3D point, IPoint3D from) => Subtract(point, from);

		public static double CalculatingMagnitude(this Vector3D v) => v.Magnitude;

		/// <summary>The 2D polyline in the global XY plane (z = 0).</summary>
		public static IPolyLine3D ConvertTo3D(IPolyLine2D polyline)
		{
			var result = new PolyLine3D();
			WPoint start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc)
				{
					result.Add(new ArcSegment3D(new Point3D(start.X, start.Y, 0), new Point3D(arc.Point.X, arc.Point.Y, 0), new Point3D(arc.EndPoint.X, arc.EndPoint.Y, 0)));
				}
				else
				{
					result.Add(new LineSegment3D(new Point3D(start.X, start.Y, 0), new Point3D(segment.EndPoint.X, segment.EndPoint.Y, 0)));
				}

				start = segment.EndPoint;
			}

			return result;
		}

		/// <summary>The 2D region in the global XY plane (z = 0).</summary>
		public static IRegion3D ConvertTo3D(IRegion2D region)
		{
			return new Region3D(region);
		}

		/// <summary>The centre, radius, sweep (radians) and in-plane unit vectors (u to the start, w a quarter turn on) of an arc.</summary>
		internal static bool TryGetArc(IArcSegment3D arc, out Point3D centre, out double radius, out double sweep, out Vector3D u, out Vector3D w)
		{
			centre = null;
			radius = sweep = 0;
			u = w = null;
			Vector3D a = Subtract(arc.IntermedPoint, arc.StartPoint), b = Subtract(arc.EndPoint, arc.StartPoint);
			Vector3D n = a * b;
			double n2 = n | n;
			if (n2 < 1e-24)
			{
				return false;
			}

			// circumcentre of the three points, relative to the start
			Vector3D toCentre = ((n * a) * (b | b) + (b * n) * (a | a)) / (2 * n2);
			centre = (Point3D)Add(arc.StartPoint, toCentre);
			radius = toCentre.Magnitude;
			u = (-toCentre).Normalize;
			w = (n.Normalize * u).Normalize;
			Vector3D e = Subtract(arc.EndPoint, centre);
			sweep = System.Math.Atan2(e | w, e | u);
			if (sweep <= 0)
			{
				sweep += 2 * System.Math.PI;
			}

			return true;
		}

		/// <summary>The point where the line through <paramref name="point"/> along <paramref name="direction"/> meets <paramref name="plane"/> (NaN coordinates when parallel).</summary>
		public static WM.Point3D Intersect(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);

		/// <summary>The point where <paramref name="line"/> meets <paramref name="plane"/> (NaN coordinates when parallel).</summary>
		public static WM.Point3D Intersect(Plane3D plane, ref StraightLine line) => Plane3D.Intersection(plane, ref line);

		/// <summary>The point where the line of <paramref name="segment"/> meets <paramref name="plane"/> (NaN coordinates when parallel).</summary>
		public static WM.Point3D GetIntersection(this Plane3D plane, ISegment3D segment) => plane.GetIntersection(segment.StartPoint.ToMediaPoint(), segment.EndPoint.ToMediaPoint() - segment.StartPoint.ToMediaPoint());

		/// <summary>Signed distance of <paramref name="point"/> from <paramref name="plane"/>, positive on the side its normal points to.</summary>
		public static double GetDistance(Plane3D plane, IPoint3D point) => plane.GetSignedDistance(point);

		/// <summary>Signed distance of <paramref name="point"/> from <paramref name="plane"/>, positive on the side its normal points to.</summary>
		public static double GetDistance(Plane3D plane, ref WM.Point3D point) => plane.GetSignedDistance(ToIndoPoint3D(point));

		/// <summary>The angle (radians, 0 to 2 pi) that turns <paramref name="from"/> to <paramref name="to"/> about <paramref name="axis"/>, clockwise when looking along the axis (right hand about it).</summary>
		public static double GetClockwiseAngle(Vector3D from, Vector3D to, Vector3D axis)
		{
			double angle = System.Math.Atan2((from * to) | axis.Normalize, from | to);
			return angle < 0 ? angle + 2 * System.Math.PI : angle;
		}

		/// <summary>Adds the vertices of <paramref name="polyline"/> to <paramref name="points"/>: the start of each segment and points along each arc at most <paramref name="maxAngle"/> degrees apart; the end of the last segment too when <paramref name="addEndPoint"/>.</summary>
		public static void ConvertPolylineToPointList(IPolyLine3D polyline, List<IPoint3D> points, bool addEndPoint, double maxAngle)
		{
			foreach (ISegment3D segment in polyline.Segments)
			{
				points.Add(new Point3D(segment.StartPoint));
				if (segment is IArcSegment3D arc && TryGetArc(arc, out _, out _, out double sweep, out _, out _))
				{
					int steps = System.Math.Max(1, (int)System.Math.Ceiling(System.Math.Abs(sweep) * 180 / System.Math.PI / maxAngle));
					for (int i = 1; i < steps; i++)
					{
						points.Add(new Point3D(GetPointOnSegment(segment, (double)i / steps)));
					}
				}
			}

			if (addEndPoint && polyline.Segments.Count > 0)
			{
				points.Add(new Point3D(polyline.Segments[polyline.Segments.Count - 1].EndPoint));
			}
		}

		/// <summary>Splits <paramref name="polyline"/> where it first crosses <paramref name="plane"/>: the part up to the crossing and the part after it; null when it does not cross (or crosses only at its start).</summary>
		public static Tuple<IPolyLine3D, IPolyLine3D> SplitByPlane(IPolyLine3D polyline, Plane3D plane)
		{
			for (int i = 0; i < polyline.Segments.Count; i++)
			{
				ISegment3D segment = polyline.Segments[i];
				double ds = plane.GetSignedDistance(segment.StartPoint), de = plane.GetSignedDistance(segment.EndPoint);
				double t;
				if (de == 0)
				{
					t = 1;
				}
				else if (ds * de < 0)
				{
					t = ds / (ds - de);
					if (segment is IArcSegment3D)
					{
						// bisection along the arc between the sides of the plane
						double lo = 0, hi = 1;
						for (int k = 0; k < 60; k++)
						{
							double mid = (lo + hi) / 2;
							if (plane.GetSignedDistance(GetPointOnSegment(segment, mid)) * ds > 0)
							{
								lo = mid;
							}
							else
							{
								hi = mid;
							}
						}

						t = (lo + hi) / 2;
					}
				}
				else
				{
					continue;
				}

				var before = new PolyLine3D(polyline.Segments.Take(i));
				var after = new PolyLine3D();
				if (t >= 1)
				{
					before.Add(segment);
				}
				else
				{
					IPoint3D cut = GetPointOnSegment(segment, t);
					if (segment is IArcSegment3D)
					{
						before.Add(new ArcSegment3D(segment.StartPoint, GetPointOnSegment(segment, t / 2), cut));
						after.Add(new ArcSegment3D(new Point3D(cut), GetPointOnSegment(segment, (1 + t) / 2), segment.EndPoint));
					}
					else
					{
						before.Add(new LineSegment3D(segment.StartPoint, cut));
						after.Add(new LineSegment3D(new Point3D(cut), segment.EndPoint));
					}
				}

				polyline.Segments.Skip(i + 1).ToList().ForEach(after.Add);
				return Tuple.Create<IPolyLine3D, IPolyLine3D>(before, after);
			}

			return null;
		}

		/// <summary>The angle (radians, 0 to pi) between <paramref name="a"/> and <paramref name="b"/>.</summary>
		public static double GetAngle(Vector3D a, Vector3D b)
		{
			double m = a.Magnitude * b.Magnitude;
			return m == 0 ? 0 : System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, (a | b) / m)));
		}

		/// <summary>
		/// Where <paramref name="point"/> lies against the closed planar <paramref name="polygon"/> (arcs followed by short chords):
		/// <see cref="IntersectionResults.OnEdge"/> within <paramref name="tolerance"/> of its boundary, <see cref="IntersectionResults.Inside"/>,
		/// or <see cref="IntersectionResults.NoIntersection"/>; a point farther than <paramref name="planeTolerance"/> from the polygon's plane
		/// is <see cref="IntersectionResults.NoIntersection"/> unless <paramref name="projectToPlane"/>; a degenerate polygon gives
		/// <see cref="IntersectionResults.Undefined"/>.
		/// </summary>
		public static IntersectionResults GetPointPosition(IPolyLine3D polygon, IPoint3D point, double tolerance, double planeTolerance, bool projectToPlane)
		{
			var vertices = new List<IPoint3D>();
			foreach (ISegment3D segment in polygon.Segments)
			{
				vertices.Add(segment.StartPoint);
				if (segment is IArcSegment3D)
				{
					for (int i = 1; i < 36; i++)
					{
						vertices.Add(GetPointOnSegment(segment, i / 36.0));
					}
				}
			}

			if (vertices.Count < 3)
			{
				return IntersectionResults.Undefined;
			}

			// Newell's normal of the polygon
			var normal = new Vector3D();
			for (int i = 0; i < vertices.Count; i++)
			{
				IPoint3D a = vertices[i], b = vertices[(i + 1) % vertices.Count];
				normal += new Vector3D((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
			}

			if (normal.Magnitude < 1e-15)
			{
				return IntersectionResults.Undefined;
			}

			Vector3D n = normal.Normalize;
			if (!projectToPlane && System.Math.Abs(Subtract(point, vertices[0]) | n) > planeTolerance)
			{
				return IntersectionResults.NoIntersection;
			}

			Vector3D u = (System.Math.Abs(n.DirectionX) < 0.9 ? new Vector3D(1, 0, 0) : new Vector3D(0, 1, 0)) * n;
			u = u.Normalize;
			Vector3D v = n * u;
			WPoint To2D(IPoint3D p)
			{
				Vector3D d = Subtract(p, vertices[0]);
				return new WPoint(d | u, d | v);
			}

			List<WPoint> polygon2D = vertices.Select(To2D).ToList();
			WPoint q = To2D(point);
			bool inside = false;
			for (int i = 0, j = polygon2D.Count - 1; i < polygon2D.Count; j = i++)
			{
				WPoint a = polygon2D[j], b = polygon2D[i];
				System.Windows.Vector ab = b - a;
				double t = ab.LengthSquared == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, System.Windows.Vector.Multiply(q - a, ab) / ab.LengthSquared));
				if ((q - (a + ab * t)).Length <= tolerance)
				{
					return IntersectionResults.OnEdge;
				}

				if ((a.Y > q.Y) != (b.Y > q.Y) && q.X < a.X + (q.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
				{
					inside = !inside;
				}
			}

			return inside ? IntersectionResults.Inside : IntersectionResults.NoIntersection;
		}

		/// <summary>The unit vector of <paramref name="v"/>.</summary>
		public static Vector3D Normalize(Vector3D v) => v.Normalize;

		/// <summary>The unit vector of <paramref name="v"/>.</summary>
		public static Vector3D Normalize(ref Vector3D v) => v.Normalize;

		/// <summary>The foot of the perpendicular from <paramref name="point"/> to <paramref name="line"/>.</summary>
		public static WM.Point3D ProjectToLine(WM.Point3D point, ref StraightLine line)
		{
			WM.Vector3D d = line.Direction;
			double lengthSquared = d.LengthSquared;
			return lengthSquared == 0 ? line.Point : line.Point + d * (WM.Vector3D.DotProduct(point - line.Point, d) / lengthSquared);
		}

		/// <summary>Length of <paramref name="segment"/>.</summary>
		public static double Length(this ISegment3D segment) => GetLength(segment);

		public static ISegment3D GetSegment(this IPolyLine3D polyline, int index) => polyline.Segments[index];

		public static ISegment3D GetSegmentAt(this IPolyLine3D polyline, int index) => polyline.Segments[index];

		/// <summary>Writes the coordinates of <paramref name="source"/> into <paramref name="target"/>.</summary>
		public static void CopyTo(this IPoint3D source, IPoint3D target) => CopyCoordinates(source, target);

		/// <summary>Writes the coordinates of <paramref name="source"/> into <paramref name="target"/>.</summary>
		public static void CopyTo(this WM.Point3D source, IPoint3D target) => CopyCoordinates(ToIndoPoint3D(source), target);

		public static double Dot(this WM.Vector3D a, WM.Vector3D b) => WM.Vector3D.DotProduct(a, b);

		public static Vector3D ToVector3D(this WM.Vector3D v) => ToIndoVector3D(v);

		public static bool IsNaN(this IPoint3D point) => double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsNaN(point.Z);

		public static Point3D AsPoint3D(this IPoint3D point) => ToPoint3D(point);

		public static double DistanceTo(this IPoint3D a, IPoint3D b) => Distance(a, b);

		public static double GetDistanceTo(this IPoint3D a, IPoint3D b) => Distance(a, b);

		/// <summary>Turns the axes of <paramref name="lcs"/> by <paramref name="angle"/> (radians, right hand) about <paramref name="axis"/>.</summary>
		public static void Rotate(this IMatrix44 lcs, double angle, Vector3D axis)
		{
			lcs.AxisX = Rotate(lcs.AxisX, axis, angle);
			lcs.AxisY = Rotate(lcs.AxisY, axis, angle);
			lcs.AxisZ = Rotate(lcs.AxisZ, axis, angle);
		}

		/// <summary>The region in the XY plane of <paramref name="lcs"/> (local Z dropped).</summary>
		public static IRegion2D ToRegion2D(this IRegion3D region, IMatrix44 lcs) =>
			new Region2D(ConvertTo2D(region.Outline, lcs), region.Openings.Select(o => ConvertTo2D(o, lcs)));

		/// <summary>The vertices of <paramref name="polyline"/> as a polygon.</summary>
		public static Polygon3D ToPolygon3D(this IPolyLine3D polyline) => new Polygon3D(polyline);

		/// <summary>Moves every vertex of <paramref name="polygon"/> by <paramref name="v"/>.</summary>
		public static void Translate(this Polygon3D polygon, WM.Vector3D v)
		{
			for (int i = 0; i < polygon.Count; i++)
			{
				polygon[i] += v;
			}
		}

		/// <summary>Copies of <paramref name="lines"/> moved by <paramref name="v"/>.</summary>
		public static List<Line3D> Translate(List<Line3D> lines, WM.Vector3D v) => lines.Select(l => new Line3D(l.P1 + v, l.P2 + v)).ToList();

		/// <summary>
		/// The segments where <paramref name="plane"/> cuts the area of <paramref name="polygon"/>, ordered along the cut; an edge lying in
		/// the plane counts. None when the polygon is parallel to the plane.
		/// </summary>
		public static List<Line3D> Intersect(this Polygon3D polygon, Plane3D plane)
		{
			var result = new List<Line3D>();
			WM.Vector3D n = plane.NormalVector;
			if (polygon.Count < 2 || n.Length == 0)
			{
				return result;
			}

			n.Normalize();
			WM.Vector3D dir = WM.Vector3D.CrossProduct(polygon.GetNormal(), n);
			if (dir.Length < 1e-9)
			{
				return result;
			}

			double Side(WM.Point3D p)
			{
				double d = WM.Vector3D.DotProduct(n, p - plane.PointOnPlane);
				return System.Math.Abs(d) < 1e-9 ? 0 : d;
			}

			// Crossings of the edges, a vertex on the plane counted as lying on its negative side.
			var points = new List<WM.Point3D>();
			for (int i = 0; i < polygon.Count; i++)
			{
				WM.Point3D a = polygon[i], b = polygon[(i + 1) % polygon.Count];
				double da = Side(a), db = Side(b);
				if ((da > 0) != (db > 0))
				{
					points.Add(a + (b - a) * (da / (da - db)));
				}
			}

			WM.Point3D origin = points.FirstOrDefault();
			points = points.OrderBy(p => WM.Vector3D.DotProduct(dir, p - origin)).ToList();
			for (int i = 0; i + 1 < points.Count; i += 2)
			{
				if ((points[i + 1] - points[i]).Length > 1e-9)
				{
					result.Add(new Line3D(points[i], points[i + 1]));
				}
			}

			return result;
		}

		/// <summary>The segments shared by the areas of two polygons in planes that cross; none for parallel or coplanar ones.</summary>
		public static List<Line3D> Intersect(this Polygon3D polygon, Polygon3D other)
		{
			var result = new List<Line3D>();
			List<Line3D> others = Intersect(other, polygon.GetPlane());
			foreach (Line3D line in Intersect(polygon, other.GetPlane()))
			{
				WM.Vector3D d = line.P2 - line.P1;
				double length = d.Length;
				d /= length;
				foreach (Line3D o in others)
				{
					double t1 = WM.Vector3D.DotProduct(d, o.P1 - line.P1), t2 = WM.Vector3D.DotProduct(d, o.P2 - line.P1);
					double lo = System.Math.Max(0, System.Math.Min(t1, t2)), hi = System.Math.Min(length, System.Math.Max(t1, t2));
					if (hi - lo > 1e-9)
					{
						result.Add(new Line3D(line.P1 + d * lo, line.P1 + d * hi));
					}
				}
			}

			return result;
		}

		/// <summary>Joins the lines that lie on one straight line within <paramref name="maxDeviation"/> and overlap or touch.</summary>
		public static List<Line3D> MergeLines(List<Line3D> lines, double maxDeviation)
		{
			List<Line3D> result = lines.Select(l => new Line3D(l.P1, l.P2)).ToList();
			for (int i = 0; i < result.Count; i++)
			{
				for (int j = i + 1; j < result.Count; j++)
				{
					Line3D a = result[i], b = result[j];
					WM.Vector3D d = a.P2 - a.P1;
					double length = d.Length;
					if (length == 0)
					{
						continue;
					}

					d /= length;
					double t1 = WM.Vector3D.DotProduct(d, b.P1 - a.P1), t2 = WM.Vector3D.DotProduct(d, b.P2 - a.P1);
					if ((a.P1 + d * t1 - b.P1).Length > maxDeviation || (a.P1 + d * t2 - b.P2).Length > maxDeviation
						|| System.Math.Min(t1, t2) > length + maxDeviation || System.Math.Max(t1, t2) < -maxDeviation)
					{
						continue;
					}

					result[i] = new Line3D(a.P1 + d * System.Math.Min(0, System.Math.Min(t1, t2)), a.P1 + d * System.Math.Max(length, System.Math.Max(t1, t2)));
					result.RemoveAt(j);
					j = i;
				}
			}

			return result;
		}

		/// <summary>The 2D polyline given in <paramref name="lcs"/> (z = 0) in global coordinates.</summary>
		public static IPolyLine3D ConvertTo3D(IPolyLine2D polyline, IMatrix44 lcs)
		{
			IPolyLine3D result = ConvertTo3D(polyline);
			TransformToGCS(lcs, result);
			return result;
		}

		public static bool IsEqual(this WM.Point3D a, WM.Point3D b, double tolerance) => (a - b).Length <= tolerance;

		/// <summary>The infinite line through <paramref name="segment"/>: its start point and the direction to its end.</summary>
		public static StraightLine GetStraightLine(ISegment3D segment)
		{
			WM.Point3D point = segment.StartPoint.ToMediaPoint();
			WM.Vector3D direction = segment.EndPoint.ToMediaPoint() - point;
			return new StraightLine(ref point, ref direction);
		}

		/// <summary>The plane through <paramref name="point"/> normal to <paramref name="normal"/>.</summary>
		public static Plane3D GetPlane(WM.Point3D point, Vector3D normal) => new Plane3D(point, normal.ToMediaVector());

		/// <summary>The X and Y coordinates of <paramref name="point"/> in <paramref name="lcs"/> (local Z dropped).</summary>
		public static WPoint TransformToLocal2D(IPoint3D point, IMatrix44 lcs)
		{
			IPoint3D local = lcs.TransformToLCS(point);
			return new WPoint(local.X, local.Y);
		}

		/// <summary>A segment of the same kind through the same points: copies of them when <paramref name="clonePoints"/>, else the same point objects.</summary>
		public static ISegment3D CloneSegment(ISegment3D segment, bool clonePoints = true)
		{
			IPoint3D Copy(IPoint3D p) => clonePoints ? new Point3D(p) : p;
			if (segment is IArcSegment3D arc)
			{
				return new ArcSegment3D(Copy(arc.StartPoint), Copy(arc.IntermedPoint), Copy(arc.EndPoint));
			}

			return new LineSegment3D(Copy(segment.StartPoint), Copy(segment.EndPoint));
		}

		/// <summary>The part of <paramref name="segment"/> between the relative positions <paramref name="from"/> and <paramref name="to"/> (0 start, 1 end), as a new segment of the same kind.</summary>
		private static ISegment3D GetSegmentPart(ISegment3D segment, double from, double to)
		{
			if (segment is IArcSegment3D)
			{
				return new ArcSegment3D(GetPointOnSegment(segment, from), GetPointOnSegment(segment, (from + to) / 2), GetPointOnSegment(segment, to));
			}

			return new LineSegment3D(GetPointOnSegment(segment, from), GetPointOnSegment(segment, to));
		}

		/// <summary>The part of <paramref name="polyline"/> between the relative positions <paramref name="from"/> and <paramref name="to"/> (shares of its length, 0 start, 1 end), as new segments.</summary>
		public static IPolyLine3D GetPart(IPolyLine3D polyline, double from, double to)
		{
			var result = new PolyLine3D();
			double total = GetLength(polyline), start = from * total, end = to * total, run = 0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				double a = System.Math.Max(start, run), b = System.Math.Min(end, run + length);
				if (b - a > 1e-9)
				{
					result.Add(GetSegmentPart(segment, (a - run) / length, (b - run) / length));
				}

				run += length;
			}

			return result;
		}

		/// <summary>The segments of <paramref name="polyline"/> cut at the <paramref name="stations"/> (shares of its length, 0 start, 1 end) that fall inside them, as new segments in order.</summary>
		public static IList<ISegment3D> DivideAtStations(IPolyLine3D polyline, IEnumerable<double> stations)
		{
			var result = new List<ISegment3D>();
			double total = GetLength(polyline), run = 0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				double previous = 0;
				if (length > 0)
				{
					foreach (double cut in stations.Select(s => (s * total - run) / length).Where(c => c * length > 1e-9 && (1 - c) * length > 1e-9).OrderBy(c => c))
					{
						result.Add(GetSegmentPart(segment, previous, cut));
						previous = cut;
					}
				}

				result.Add(GetSegmentPart(segment, previous, 1));
				run += length;
			}

			return result;
		}

		/// <summary>Index of the first segment of <paramref name="polyline"/> on which <paramref name="point"/> lies (<see cref="GetRelativePosition(ISegment3D, IPoint3D, out double, double, double, bool)"/>); -1 when none.</summary>
		public static int GetSegmentInxByPoint(IPolyLine3D polyline, IPoint3D point, double distanceTolerance, double lengthTolerance)
		{
			List<int> found = GetSegmentsListInxByPoint(polyline, point, distanceTolerance, lengthTolerance);
			return found.Count > 0 ? found[0] : -1;
		}

		/// <summary>Indexes of all the segments of <paramref name="polyline"/> on which <paramref name="point"/> lies (<see cref="GetRelativePosition(ISegment3D, IPoint3D, out double, double, double, bool)"/>).</summary>
		public static List<int> GetSegmentsListInxByPoint(IPolyLine3D polyline, IPoint3D point, double distanceTolerance, double lengthTolerance)
		{
			var result = new List<int>();
			for (int i = 0; i < polyline.Count; i++)
			{
				if (GetRelativePosition(polyline[i], point, out _, lengthTolerance, distanceTolerance, false))
				{
					result.Add(i);
				}
			}

			return result;
		}

		/// <summary>Index of the first segment whose end points both lie in <paramref name="plane"/> (within 1e-6); -1 when none.</summary>
		public static int FindSegmentInPlane(IList<ISegment3D> segments, Plane3D plane)
		{
			for (int i = 0; i < segments.Count; i++)
			{
				if (System.Math.Abs(plane.GetSignedDistance(segments[i].StartPoint)) <= 1e-6 && System.Math.Abs(plane.GetSignedDistance(segments[i].EndPoint)) <= 1e-6)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>The first segment whose end points lie on different sides of <paramref name="plane"/>, or one of them on it (within 1e-9); null when none.</summary>
		public static ISegment3D FindIntersectedSegment(IEnumerable<ISegment3D> segments, Plane3D plane)
		{
			int Side(IPoint3D p)
			{
				double d = plane.GetSignedDistance(p);
				return System.Math.Abs(d) <= 1e-9 ? 0 : System.Math.Sign(d);
			}

			return segments.FirstOrDefault(s => Side(s.StartPoint) != Side(s.EndPoint));
		}

		/// <summary>Index of the segment before <paramref name="index"/> in the closed <paramref name="polyline"/> (the last one before the first).</summary>
		public static int PreviousSegmentIndex(IPolyLine3D polyline, int index) => (index + polyline.Count - 1) % polyline.Count;

		/// <summary>Index of the segment after <paramref name="index"/> in the closed <paramref name="polyline"/> (the first one after the last).</summary>
		public static int NextSegmentIndex(IPolyLine3D polyline, int index) => (index + 1) % polyline.Count;

		/// <summary>
		/// Whether the line where planes <paramref name="a"/> and <paramref name="b"/> meet passes through <paramref name="box"/>
		/// (within 1e-9); <paramref name="line"/> is that line. Parallel planes do not meet.
		/// </summary>
		public static bool IntersectsInBox(BoundingBox3D box, Plane3D a, Plane3D b, out StraightLine line)
		{
			line = default(StraightLine);
			WM.Vector3D n1 = a.NormalVector, n2 = b.NormalVector, d = WM.Vector3D.CrossProduct(n1, n2);
			if (d.Length < 1e-9 * n1.Length * n2.Length)
			{
				return false;
			}

			double h1 = WM.Vector3D.DotProduct(n1, (WM.Vector3D)a.PointOnPlane), h2 = WM.Vector3D.DotProduct(n2, (WM.Vector3D)b.PointOnPlane);
			WM.Point3D p = (WM.Point3D)(WM.Vector3D.CrossProduct(h1 * n2 - h2 * n1, d) / d.LengthSquared);
			line = new StraightLine(ref p, ref d);
			double[] origin = { p.X, p.Y, p.Z }, direction = { d.X, d.Y, d.Z };
			double[] min = { box.MinimumValue.X, box.MinimumValue.Y, box.MinimumValue.Z }, max = { box.MaximumValue.X, box.MaximumValue.Y, box.MaximumValue.Z };
			double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(direction[i]) < 1e-15)
				{
					if (origin[i] < min[i] - 1e-9 || origin[i] > max[i] + 1e-9)
					{
						return false;
					}

					continue;
				}

				double t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
				tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
				tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
			}

			return tMin <= tMax + 1e-9;
		}
	}
}
