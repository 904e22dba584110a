using CI.Geometry2D;
using System.Windows;
using SyneLin.GeometricItems;
using PrideZa.CssData.Shapes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.CssData.Conversion
{
	using Region = PrideZa.CssData.Shapes.Region;

	/// <summary>
	/// A set of rules for CSS region conversions
	/// </summary>
	public static class RegionExtensions
	{
		/// <summary>
		/// Converts a <see cref="IRegion2D"/> instance to a <see cref="Region"/> instance
		/// </summary>
		/// <param name="source">Input object</param>
		/// <returns><see cref="Region"/> instance</returns>
		public static Region ToRegion(this IRegion2D source)
		{
			// The outline and each opening go through the same two-step conversion, and the
			// discretization angle is carried over unchanged.
			var outline = SMToShapeConverter.ConvertPolyline(source.Outline.ConvertToGeometricItemsPolyline());
			var openings = source.Openings.Select(o => SMToShapeConverter.ConvertPolyline(o.ConvertToGeometricItemsPolyline())).ToList();
			return new Region(outline, openings, source.ArcDiscrAngle);
		}

		/// <summary>
		/// Converts a <see cref="Region"/> instance to a <see cref="IRegion2D"/> instance
		/// </summary>
		/// <param name="source">Input object</param>
		/// <returns><see cref="IRegion2D"/> instance</returns>
		public static IRegion2D ToIRegion2D(this Region source)
		{
			var outline = source.Outline.ToIPolyLine2D();
			var openings = source.Openings.Select(o => o.ToIPolyLine2D()).ToList();
			return new Region2D(outline, openings) { ArcDiscrAngle = source.DiscretizationAngle };
		}

		/// <summary>
		/// Converts a <see cref="IPolyLine2D"/> instance to a <see cref="SyneLin.GeometricItems.Polyline"/> instance
		/// </summary>
		/// <param name="source">Input object</param>
		/// <returns><see cref="SyneLin.GeometricItems.Polyline"/> instance</returns>
		/// <exception cref="NotSupportedException"></exception>
		private static SyneLin.GeometricItems.Polyline ConvertToGeometricItemsPolyline(this IPolyLine2D source)
		{
			// Capacity is Count + 1 because the start point is stored as its own leading segment.
			var segList = new List<SyneLin.GeometricItems.Segment>(source.Segments.Count + 1)
			{
				SyneLin.GeometricItems.Segment.StartPoint(source.StartPoint.X, source.StartPoint.Y)
			};

			// Tracks the current segment's start. Arc radius, direction and angle are computed
			// relative to it, so it must advance after every segment.
			Point transPoint = source.StartPoint;
			foreach (ISegment2D segment in source.Segments)
			{
				if (segment is LineSegment2D ls2)
				{
					segList.Add(SyneLin.GeometricItems.Segment.LineSegment(ls2.EndX, ls2.EndY));
					transPoint = ls2.EndPoint;
					continue;
				}

				else if (segment is CircularArcSegment2D cas2)
				{
					double radius = cas2.GetRadius(ref transPoint);
					var isCCW = cas2.IsCounterClockwise(ref transPoint);
					// An angle of exactly 180 gives flag 0; only strictly larger arcs are marked
					// large.
					var largeArcFlag = cas2.GetAngle(ref transPoint) > 180 ? 1 : 0;
					// Counter-clockwise maps to sweep 0 and anything else to 1.
					// CalculatePointOnArcFromSvgParams reads a non-zero sweep as clockwise, so
					// both directions stay consistent.
					var sweepFlag = isCCW > 0 ? 0 : 1;
					segList.Add(SyneLin.GeometricItems.Segment.ArcSegment(radius, largeArcFlag, sweepFlag, cas2.EndX, cas2.EndY));
					transPoint = cas2.EndPoint;
					continue;
				}

				// A single unknown segment type fails the whole region, whether it is in the
				// outline or an opening.
				throw new NotSupportedException($"Segment type {segment.GetType().Name} is not supported");
			}

			return new SyneLin.GeometricItems.Polyline
			{
				Segments = segList
			};
		}

		/// <summary>
		/// Converts a <see cref="PrideZa.CssData.Shapes.Polyline"/> instance to a <see cref="IPolyLine2D"/> instance
		/// </summary>
		/// <param name="source">Input object</param>
		/// <returns><see cref="IPolyLine2D"/> instance</returns>
		/// <exception cref="NotSupportedException"></exception>
		private static IPolyLine2D ToIPolyLine2D(this PrideZa.CssData.Shapes.Polyline source)
		{
			var polyline = new PolyLine2D(source.Segments.Count)
			{
				StartPoint = new Point(source.StartPoint.X, source.StartPoint.Y)
			};

			var transPoint = polyline.StartPoint;
			foreach (var segment in source.Segments)
			{
				if (segment is PrideZa.CssData.Shapes.LineSegment)
				{
					var ls = (PrideZa.CssData.Shapes.LineSegment)segment;
					var ln = new Point(ls.EndPoint.X, ls.EndPoint.Y);
					polyline.Segments.Add(new LineSegment2D(ln));
					transPoint = ln;
					continue;
				}

				else if (segment is PrideZa.CssData.Shapes.CircularArcSegment)
				{
					var cas = (PrideZa.CssData.Shapes.CircularArcSegment)segment;
					var endPoint = new Point(cas.EndPoint.X, cas.EndPoint.Y);
					// CircularArcSegment2D is built from its end and a point on the arc, so the
					// radius and flags are turned into the arc's midpoint.
					var transitionPoint = CalculatePointOnArcFromSvgParams(transPoint, endPoint, cas.Radius, cas.LargeArcFlag != 0, cas.SweepFlag != 0);
					polyline.Segments.Add(new CircularArcSegment2D(endPoint, transitionPoint));
					transPoint = endPoint;
					continue;
				}

				throw new NotSupportedException($"Segment type {segment.GetType().Name} is not supported");
			}

			return polyline;
		}

		/// <summary>
		/// Calculates an intermediate point on an arc from SVG parameters.
		/// </summary>
		/// <param name="start">Start point of the arc.</param>
		/// <param name="end">End point of the arc.</param>
		/// <param name="radius">Radius of the arc.</param>
		/// <param name="largeArc">If true, the arc will be larger than half a circle.</param>
		/// <param name="sweepClockwise">If true, the arc will sweep clockwise; otherwise, it will sweep counter-clockwise.</param>
		/// <returns>Intermediate point on the arc.</returns>
		private static Point CalculatePointOnArcFromSvgParams(Point start, Point end, double radius, bool largeArc, bool sweepClockwise)
		{
			// Calculate the half vector between start and end points
			double halfVecX = (start.X - end.X) / 2.0;
			double halfVecY = (start.Y - end.Y) / 2.0;

			// Check if start and end points are the same
			bool isSamePoint = Math.Abs(halfVecX) < 1e-10 && Math.Abs(halfVecY) < 1e-10;
			// A zero-length arc returns early, which also avoids dividing by halfDist below.
			if (isSamePoint)
			{
				// Return the start point if start and end points are the same
				return start;
			}

			// Calculate the half distance between start and end points
			double halfDist = Math.Sqrt(halfVecX * halfVecX + halfVecY * halfVecY);

			// Adjust radius if it is too small to span the distance
			if (radius < halfDist)
			{
				// Too small a radius is raised to half the chord, giving a half circle. Example:
				// (0,0) to (4,0) with radius 1 becomes radius 2, centre (2,0).
				radius = halfDist;
			}

			// Calculate the sagitta of the arc
			double sagitta = Math.Sqrt(Math.Max(0.0, radius * radius - halfDist * halfDist));

			// Adjust sagitta direction based on flags
			if (largeArc == sweepClockwise)
			{
				// Equal flags put the centre on the other side of the chord.
				sagitta = -sagitta;
			}

			// Calculate the center of the arc
			double centerX = (start.X + end.X) / 2.0;
			double centerY = (start.Y + end.Y) / 2.0;
			// Offset along the chord's normal (halfVecY, -halfVecX) / halfDist, scaled by the
			// sagitta.
			double arcCenterX = centerX + sagitta * halfVecY / halfDist;
			double arcCenterY = centerY - sagitta * halfVecX / halfDist;

			// Calculate angles for start and end points
			double startAngle = Math.Atan2(start.Y - arcCenterY, start.X - arcCenterX);
			double endAngle = Math.Atan2(end.Y - arcCenterY, end.X - arcCenterX);

			double midAngle;

			if (sweepClockwise)
			{
				// Adjust end angle for sweeping clockwise
				if (endAngle <= startAngle)
				{
					// Unwrap so the sweep from start to end, measured with increasing angle, lies
					// in (0, 2π].
					endAngle += 2 * Math.PI;
				}

				double sweep = endAngle - startAngle;

				// Correct for large or small arc
				if ((largeArc && sweep < Math.PI) || (!largeArc && sweep > Math.PI))
				{
					// The sweep disagrees with largeArc, so the complementary arc is taken,
					// halving it backwards from the start angle.
					sweep = 2 * Math.PI - sweep;
					midAngle = startAngle - sweep / 2.0;
				}
				else
				{
					// Example: (0,0) to (2,0), radius 1, small, clockwise gives centre (1,0),
					// angles π and 2π, midAngle 1.5π, point (1,-1).
					midAngle = (startAngle + endAngle) / 2.0;
				}
			}
			else
			{
				// Adjust start angle for sweeping counter-clockwise
				if (startAngle <= endAngle)
				{
					// Mirror of the clockwise case: the sweep is measured with decreasing angle
					// and lies in (0, 2π].
					startAngle += 2 * Math.PI;
				}

				double sweep = startAngle - endAngle;

				// Correct for large or small arc
				if ((largeArc && sweep < Math.PI) || (!largeArc && sweep > Math.PI))
				{
					sweep = 2 * Math.PI - sweep;
					midAngle = endAngle + sweep / 2.0;
				}
				else
				{
					midAngle = (startAngle + endAngle) / 2.0;
				}
			}

			// Calculate the intermediate point on the arc
			double transitionX = arcCenterX + radius * Math.Cos(midAngle);
			double transitionY = arcCenterY + radius * Math.Sin(midAngle);

			return new Point(transitionX, transitionY);
		}
	}
}
