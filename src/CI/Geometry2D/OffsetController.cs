using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ClipperLib;
using C2 = Clipper2Lib;

namespace CI.Geometry2D
{
	/// <summary>
	/// Offsets (grows or shrinks) 2D regions by a distance: arcs followed by chords of at most the given angle, the
	/// coordinates scaled to integers for the Clipper2 engine.
	/// </summary>
	public class OffsetController
	{
		private readonly double arcStep;

		private readonly double scale;

		/// <param name="arcStep">Largest angle (degrees) an arc is followed by one chord.</param>
		/// <param name="scale">Factor the coordinates are multiplied by before they are rounded to integers.</param>
		/// <param name="strictlySimple">Whether the results must be strictly simple polygons (Clipper2 returns simple polygons always).</param>
		public OffsetController(double arcStep, double scale, bool strictlySimple = false)
		{
			this.arcStep = arcStep;
			this.scale = scale;
			StrictlySimple = strictlySimple;
		}

		public bool StrictlySimple { get; set; }

		/// <summary>
		/// <paramref name="region"/> (outline and openings) grown by <paramref name="delta"/> (shrunk when negative); when the
		/// offset falls apart, the largest piece; null when nothing is left. A <paramref name="miterLimit"/> of 0 or less is the default 2.
		/// </summary>
		public IRegion2D Offset(IRegion2D region, double delta, JoinType joinType, EndType endType, double miterLimit)
		{
			var offset = new C2.ClipperOffset(miterLimit > 0 ? miterLimit : 2.0);
			var paths = new C2.Paths64 { Oriented(ToPath(region.Outline), true) };
			paths.AddRange(region.Openings.Select(o => Oriented(ToPath(o), false)));
			offset.AddPaths(new C2.Paths64(paths.Where(p => p.Count >= 3)), ToJoinType(joinType), ToEndType(endType));
			var result = new C2.Paths64();
			offset.Execute(delta * scale, result);

			var clipper = new C2.Clipper64();
			clipper.AddSubject(result);
			var tree = new C2.PolyTree64();
			clipper.Execute(C2.ClipType.Union, C2.FillRule.NonZero, tree);
			var regions = new List<IRegion2D>();
			Collect(tree, regions);
			return regions.OrderByDescending(r => System.Math.Abs(r.Outline.Area)).FirstOrDefault();
		}

		/// <summary>
		/// The outlines of <paramref name="polygons"/> grown by <paramref name="delta"/> (shrunk when negative), overlaps merged.
		/// A <paramref name="miterLimit"/> of 0 or less is the default 2; <paramref name="arcTolerance"/> is Clipper's, in scaled units.
		/// </summary>
		public IList<IPolyLine2D> BuildOffset(IEnumerable<IPolygon2D> polygons, double delta, JoinType joinType, EndType endType, double miterLimit, double arcTolerance) =>
			Offset(polygons.Select(p => ToPath(p)), delta, joinType, endType, miterLimit, false, arcTolerance);

		/// <summary><paramref name="polyline"/> offset by <paramref name="delta"/>: the outlines of the result, as <see cref="BuildOffset"/>.</summary>
		public IList<IPolyLine2D> OffsetPolyLine(IPolyLine2D polyline, double delta, JoinType joinType, EndType endType, double miterLimit, bool preserveCollinear, double arcTolerance) =>
			Offset(new[] { ToPath(polyline) }, delta, joinType, endType, miterLimit, preserveCollinear, arcTolerance);

		private IList<IPolyLine2D> Offset(IEnumerable<C2.Path64> paths, double delta, JoinType joinType, EndType endType, double miterLimit, bool preserveCollinear, double arcTolerance)
		{
			var offset = new C2.ClipperOffset(miterLimit > 0 ? miterLimit : 2.0, arcTolerance, preserveCollinear);
			offset.AddPaths(new C2.Paths64(paths.Where(p => p.Count >= 2).Select(p => Oriented(p, true))), ToJoinType(joinType), ToEndType(endType));
			var result = new C2.Paths64();
			offset.Execute(delta * scale, result);
			return result.Select(ToPolyLine).ToList();
		}

		private void Collect(C2.PolyPath64 node, List<IRegion2D> regions)
		{
			for (int i = 0; i < node.Count; i++)
			{
				C2.PolyPath64 outer = node.Child(i);
				var region = new Region2D(ToPolyLine(outer.Polygon));
				for (int j = 0; j < outer.Count; j++)
				{
					C2.PolyPath64 hole = outer.Child(j);
					region.Openings.Add(ToPolyLine(hole.Polygon));
					Collect(hole, regions);
				}

				regions.Add(region);
			}
		}

		private static C2.Path64 Oriented(C2.Path64 path, bool anticlockwise)
		{
			if (path.Count >= 3 && C2.Clipper.IsPositive(path) != anticlockwise)
			{
				path.Reverse();
			}

			return path;
		}

		/// <summary>The vertices of <paramref name="polyline"/>, its arcs followed by chords of at most <see cref="arcStep"/> degrees.</summary>
		private C2.Path64 ToPath(IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc && arc.GetArc(start, out _, out _, out _, out double sweep))
				{
					int steps = System.Math.Max(1, (int)System.Math.Ceiling(System.Math.Abs(sweep) * 180 / System.Math.PI / (arcStep > 0 ? arcStep : 5)));
					for (int i = 1; i < steps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / steps));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			return ToPath(points);
		}

		private C2.Path64 ToPath(IEnumerable<Point> points)
		{
			var path = new C2.Path64();
			foreach (Point p in points)
			{
				var q = new C2.Point64((long)System.Math.Round(p.X * scale), (long)System.Math.Round(p.Y * scale));
				if (path.Count == 0 || path[path.Count - 1].X != q.X || path[path.Count - 1].Y != q.Y)
				{
					path.Add(q);
				}
			}

			if (path.Count > 1 && path[0].X == path[path.Count - 1].X && path[0].Y == path[path.Count - 1].Y)
			{
				path.RemoveAt(path.Count - 1);
			}

			return path;
		}

		private IPolyLine2D ToPolyLine(C2.Path64 path)
		{
			var polyline = new PolyLine2D();
			if (path.Count == 0)
			{
				return polyline;
			}

			polyline.StartPoint = ToPoint(path[0]);
			for (int i = 1; i < path.Count; i++)
			{
				polyline.Segments.Add(new LineSegment2D(ToPoint(path[i])));
			}

			polyline.Segments.Add(new LineSegment2D(polyline.StartPoint));
			return polyline;
		}

		private Point ToPoint(C2.Point64 p) => new Point(p.X / scale, p.Y / scale);

		private static C2.JoinType ToJoinType(JoinType joinType)
		{
			switch (joinType)
			{
				case JoinType.jtRound: return C2.JoinType.Round;
				case JoinType.jtMiter: return C2.JoinType.Miter;
				default: return C2.JoinType.Square;
			}
		}

		private static C2.EndType ToEndType(EndType endType)
		{
			switch (endType)
			{
				case EndType.etClosedPolygon: return C2.EndType.Polygon;
				case EndType.etClosedLine: return C2.EndType.Joined;
				case EndType.etOpenButt: return C2.EndType.Butt;
				case EndType.etOpenSquare: return C2.EndType.Square;
				default: return C2.EndType.Round;
			}
		}
	}
}
