using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ClipperLib;
using C2 = Clipper2Lib;

namespace CI.Geometry2D
{
	/// <summary>
	/// Boolean operations (intersection, difference, xor) on 2D polygons, polylines and regions:
	/// subjects and clips are added, arcs followed by chords of at most the given angle, and the
	/// coordinates scaled to integers for the Clipper2 engine. The results are regions, each
	/// outer boundary with the holes that lie in it; a subject polyline that does not end where it
	/// starts is clipped as an open line, each piece of it a region whose outline is that open piece.
	/// </summary>
	public class ClipperController
	{
		private readonly double arcStep;

		private readonly double scale;

		private readonly C2.Paths64 subjects = new C2.Paths64();

		private readonly C2.Paths64 clips = new C2.Paths64();

		private readonly C2.Paths64 openSubjects = new C2.Paths64();

		private object sync;

		/// <param name="arcStep">Largest angle (degrees) an arc is followed by one chord.</param>
		/// <param name="scale">Factor the coordinates are multiplied by before they are rounded to integers.</param>
		/// <param name="strictlySimple">Whether the results must be strictly simple polygons.</param>
		public ClipperController(double arcStep, double scale, bool strictlySimple = false)
		{
			this.arcStep = arcStep;
			this.scale = scale;
			StrictlySimple = strictlySimple;
		}

		/// <summary>Fill rule of the subjects (the Clipper2 engine takes one rule for subjects and clips).</summary>
		public PolyFillType SubjectFillType { get; set; } = PolyFillType.pftEvenOdd;

		public PolyFillType ClipFillType { get; set; } = PolyFillType.pftEvenOdd;

		/// <summary>Whether the results must be strictly simple (Clipper2 returns simple polygons always).</summary>
		public bool StrictlySimple { get; set; }

		public void AddPath(IPolyLine2D polyline, PolyType polyType) => AddPolyLine(polyline, polyType);

		public void AddPath(IPolygon2D polygon, PolyType polyType) => Add(ToPath(polygon), polyType);

		public void AddPath(IRegion2D region, PolyType polyType) => AddRegion(region, polyType);

		public void AddPolygon(IPolygon2D polygon, PolyType polyType) => Add(ToPath(polygon), polyType);

		public void AddPolyLine(IPolyLine2D polyline, PolyType polyType)
		{
			C2.Path64 path = ToPath(polyline);
			Point end = polyline.Segments.Count > 0 ? polyline.Segments[polyline.Segments.Count - 1].EndPoint : polyline.StartPoint;
			if (polyType == PolyType.ptSubject && end != polyline.StartPoint && path.Count >= 2)
			{
				lock (sync ?? new object())
				{
					openSubjects.Add(path);
				}

				return;
			}

			Add(path, polyType);
		}

		/// <summary>Adds the outline of <paramref name="region"/> and its openings (the openings as holes).</summary>
		public void AddRegion(IRegion2D region, PolyType polyType)
		{
			C2.Path64 outline = ToPath(region.Outline);
			// the outline anticlockwise, the openings clockwise, so that every fill rule sees the holes
			Add(C2.Clipper.IsPositive(outline) ? outline : Reversed(outline), polyType);
			foreach (IPolyLine2D opening in region.Openings)
			{
				C2.Path64 hole = ToPath(opening);
				Add(C2.Clipper.IsPositive(hole) ? Reversed(hole) : hole, polyType);
			}
		}

		public void AddPaths(IEnumerable<IPolyLine2D> polylines, PolyType polyType)
		{
			foreach (IPolyLine2D polyline in polylines)
			{
				AddPath(polyline, polyType);
			}
		}

		/// <summary>Whether adding, clearing and executing lock this controller, so that threads may share it (not by default).</summary>
		public void SetThreadSafe(bool threadSafe) => sync = threadSafe ? new object() : null;

		public void AddPolygons(IEnumerable<IPolygon2D> polygons, PolyType polyType)
		{
			foreach (IPolygon2D polygon in polygons)
			{
				AddPolygon(polygon, polyType);
			}
		}

		public void AddRegions(IEnumerable<IRegion2D> regions, PolyType polyType)
		{
			foreach (IRegion2D region in regions)
			{
				AddRegion(region, polyType);
			}
		}

		/// <summary>Removes every subject and clip.</summary>
		public void Clear()
		{
			lock (sync ?? new object())
			{
				subjects.Clear();
				clips.Clear();
				openSubjects.Clear();
			}
		}

		public void Add(IEnumerable<IRegion2D> regions, PolyType polyType) => AddRegions(regions, polyType);

		/// <summary>
		/// Adds <paramref name="polygon"/> and returns this controller, so that the adds and the
		/// operation can be chained. A subject of two points is a line and is clipped as an open path;
		/// any other polygon is closed.
		/// </summary>
		public ClipperController Add(IPolygon2D polygon, PolyType polyType)
		{
			C2.Path64 path = ToPath(polygon);
			if (polyType == PolyType.ptSubject && path.Count == 2)
			{
				lock (sync ?? new object())
				{
					openSubjects.Add(path);
				}
			}
			else
			{
				Add(path, polyType);
			}

			return this;
		}

		/// <summary>Adds each polyline as <see cref="AddPolyLine"/> does and returns this controller.</summary>
		public ClipperController Add(IEnumerable<IPolyLine2D> polylines, PolyType polyType)
		{
			AddPaths(polylines, polyType);
			return this;
		}

		public IEnumerable<IRegion2D> Union() => Execute(ClipType.ctUnion);

		public IEnumerable<IRegion2D> Intersection() => Execute(ClipType.ctIntersection);

		public IEnumerable<IRegion2D> Difference() => Execute(ClipType.ctDifference);

		public IEnumerable<IRegion2D> Xor() => Execute(ClipType.ctXor);

		/// <summary>The regions left of the subjects once the clips are cut away from them.</summary>
		public IEnumerable<IRegion2D> GetRegions() => Difference();

		/// <summary>The intersection of the subjects and clips, each outline and opening of it (or each open piece) as a polygon.</summary>
		public IEnumerable<IPolygon2D> GetIntersectionAsPolygon2D() => ToPolygons(Intersection());

		/// <summary>The difference of the subjects and clips, each outline and opening of it (or each open piece, from its start to its end) as a polygon.</summary>
		public IEnumerable<IPolygon2D> DifferencePolygons() => ToPolygons(Difference());

		/// <summary>Each outline and opening of the regions as a polygon of its vertices.</summary>
		private static IEnumerable<IPolygon2D> ToPolygons(IEnumerable<IRegion2D> regions) =>
			regions.SelectMany(r => new[] { r.Outline }.Concat(r.Openings)).Select(l => (IPolygon2D)new Polygon2D(new[] { l.StartPoint }.Concat(l.Segments.Select(s => s.EndPoint)))).ToList();

		/// <summary><paramref name="polygon"/> offset by <paramref name="delta"/> (see <see cref="OffsetController.BuildOffset"/>).</summary>
		public IEnumerable<IPolyLine2D> Offset(IPolygon2D polygon, double delta, JoinType joinType, EndType endType, double miterLimit, double arcTolerance) =>
			new OffsetController(arcStep, scale, StrictlySimple).BuildOffset(new[] { polygon }, delta, joinType, endType, miterLimit, arcTolerance);

		/// <summary>
		/// <paramref name="region"/> made of simple polygons (its self-intersections resolved by a union under <see cref="SubjectFillType"/>),
		/// the coordinates rounded to <paramref name="precision"/> decimal places; one region for each outer boundary.
		/// </summary>
		public IEnumerable<IRegion2D> Simplify(IRegion2D region, int precision)
		{
			var clipper = new ClipperController(arcStep, System.Math.Pow(10, precision), StrictlySimple) { SubjectFillType = SubjectFillType };
			clipper.AddRegion(region, PolyType.ptSubject);
			return clipper.Union();
		}

		/// <summary>Runs <paramref name="clipType"/> on the subjects and clips added.</summary>
		public IEnumerable<IRegion2D> Execute(ClipType clipType)
		{
			var clipper = new C2.Clipper64();
			var tree = new C2.PolyTree64();
			var openPieces = new C2.Paths64();
			lock (sync ?? new object())
			{
				clipper.AddSubject(subjects);
				clipper.AddOpenSubject(openSubjects);
				clipper.AddClip(clips);
				clipper.Execute(ToClipType(clipType), ToFillRule(SubjectFillType), tree, openPieces);
			}

			var regions = new List<IRegion2D>();
			Collect(tree, regions);
			foreach (C2.Path64 piece in openPieces.Where(p => p.Count >= 2))
			{
				var line = new PolyLine2D { StartPoint = ToPoint(piece[0]) };
				for (int i = 1; i < piece.Count; i++)
				{
					line.Segments.Add(new LineSegment2D(ToPoint(piece[i])));
				}

				regions.Add(new Region2D(line));
			}

			return regions;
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
					// islands inside a hole are regions of their own
					Collect(hole, regions);
				}

				regions.Add(region);
			}
		}

		private void Add(C2.Path64 path, PolyType polyType)
		{
			if (path.Count < 3)
			{
				return;
			}

			lock (sync ?? new object())
			{
				(polyType == PolyType.ptClip ? clips : subjects).Add(path);
			}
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

		private static C2.Path64 Reversed(C2.Path64 path)
		{
			var reversed = new C2.Path64(path);
			reversed.Reverse();
			return reversed;
		}

		private static C2.ClipType ToClipType(ClipType clipType)
		{
			switch (clipType)
			{
				case ClipType.ctIntersection: return C2.ClipType.Intersection;
				case ClipType.ctUnion: return C2.ClipType.Union;
				case ClipType.ctDifference: return C2.ClipType.Difference;
				default: return C2.ClipType.Xor;
			}
		}

		private static C2.FillRule ToFillRule(PolyFillType fillType)
		{
			switch (fillType)
			{
				case PolyFillType.pftNonZero: return C2.FillRule.NonZero;
				case PolyFillType.pftPositive: return C2.FillRule.Positive;
				case PolyFillType.pftNegative: return C2.FillRule.Negative;
				default: return C2.FillRule.EvenOdd;
			}
		}
	}
}
