/*
 * Shapes plate geometry and orders cut segments for the cut operation. CreateCuts uses the beam's
 * existing cuts when it has any. Otherwise it cuts at an offset ratio computed from both beams,
 * and falls back to 0.5 when that gives no usable items. BuildPlateGroups groups cut segments by
 * welded plate, in the order of the given plates, and flips a group whose outline in the beam's
 * LCS is not clockwise. CutPlate projects a plate region to 2D, drops zero-direction line segments
 * through SplitPolylineAtSegments, and writes the region back only when something was removed.
 */
namespace SyneLin.Connections.Commands
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	using SyneLin.Connections.Extensions;
	using SyneLin.Connections.Model;

	using CI;
	using CI.Geometry2D;
	using CI.Geometry3D;

	using Singletons;

	/// <summary>
	/// Cut operation
	/// </summary>
	public partial class CutCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Removes a line segment when Direction, given the point where the segment begins (the
		/// polyline start for the first, else the previous segment's end), is zero within the
		/// tolerances and plateSegments_w does not contain it. It returns whether anything was
		/// removed.
		/// </summary>
		private static bool SplitPolylineAtSegments(ref CI.Geometry2D.IPolyLine2D plateGeometry, ref IEnumerable<ISegment2D> plateSegments_w)
		{
			const double absoluteAngularTolerance = 0.0001;
			const double absoluteDistanceTolerance = 1e-6;

			bool changed = false;

			// The count is read again on each pass because removals shorten the list.
			for (int i = 0; i < plateGeometry.Segments.Count; ++i)
			{
				var lineSegment = plateGeometry.Segments[i] as ILineSegment2D;
				// Non-line segments are always kept.
				if (lineSegment == null)
					continue;

				double angleBetweenAxes;
				if (i == 0)
				{
					var v = new Point(plateGeometry.StartPoint.X, plateGeometry.StartPoint.Y);
					angleBetweenAxes = lineSegment.Direction(ref v);
				}
				else
				{
					var v = new Point(plateGeometry.Segments[i - 1].EndPoint.X, plateGeometry.Segments[i - 1].EndPoint.Y);
					angleBetweenAxes = lineSegment.Direction(ref v);
				}

				if (angleBetweenAxes.IsAngleZero(absoluteAngularTolerance, absoluteDistanceTolerance) && plateSegments_w.Contains(lineSegment) == false)
				{
					plateGeometry.Segments.RemoveAt(i);
					changed = true;
				}

			}

			// Closes the outline again only after a removal.
			if (changed)
				plateGeometry.Close();

			return changed;
		}

		/// <summary>
		/// Returns true only when beam_t's axis is not nearly parallel to the first cross-section
		/// plate surface of beam_w, plate_w's outline start points do not lie on both sides of that
		/// surface, and beam_t's axis point is on a different side from them.
		/// </summary>
		private static bool IsBeamOnOppositeSide(IConnectedBeam beam_t, IConnectedBeam beam_w, IPlate plate_w)
		{
			var projectionAxis_w = beam_w.CrossSection.Plates.First().Surface;
			var surfaceWDirection = System.Windows.Media.Media3D.Vector3D.DotProduct(projectionAxis_w.Normal, beam_t.Axis.Direction);

			// A dot product within this tolerance of the surface normal means the axis runs along
			// the surface, so no side can be chosen.
			if (surfaceWDirection.IsZero(0.08715574274765817))
				return false;

			// Zero means no side has been found yet. Points within 1e-9 of the surface count as
			// lying on it and never set or contradict the sign.
			int sign = 0;
			for (int i = 0; i < plate_w.Region.Outline.Count; i++)
			{
				if (i == 0)
				{
					surfaceWDirection = projectionAxis_w.GetDistance(plate_w.Region.Outline[i].StartPoint);
					sign = surfaceWDirection.IsZero(1e-9) ? 0 : Math.Sign(surfaceWDirection);
					continue;
				}

				surfaceWDirection = projectionAxis_w.GetDistance(plate_w.Region.Outline[i].StartPoint);
				int sd = surfaceWDirection.IsZero(1e-9) ? 0 : Math.Sign(surfaceWDirection);
				if (sd != 0)
				{
					if (sign == 0)
						sign = sd;

					if (sign != sd)
						return false;
				}
			}

			var axisPoint = beam_t.Axis.Point;
			var surfaceZ = projectionAxis_w.GetDistance(ref axisPoint);
			// Example: outline distances 2, 0 and 3 give sign +1. An axis point at -4 gives -1, so
			// the result is true. An axis point at 0 also differs from +1.
			return (surfaceZ.IsZero(1e-9) ? 0 : Math.Sign(surfaceZ)) != sign;
		}

		/// <summary>
		/// Returns polylines made of those boundary segments of the region whose direction equals
		/// the direction of the first contour segment and which contain the start point of the contour.
		/// If there is none, the contour itself is returned.
		/// </summary>
		/// <returns></returns>
		private static IList<CI.Geometry3D.IPolyLine3D> GetIntersectingPolyLines(IPolyLine3D contour_w,
		   IRegion3D region_w, IPlate plate_w)
		{
			// End minus start of the first contour segment, compared without normalising against
			// each outline segment.
			var directionection = CI.Geometry3D.GeomOperation.Subtract(contour_w[0].EndPoint, contour_w[0].StartPoint);
			var trimmedGeometry = new List<IPolyLine3D>();
			foreach (var plateSegment in region_w.Outline.Segments)
			{
				var cutDirection = CI.Geometry3D.GeomOperation.Subtract(plateSegment.EndPoint, plateSegment.StartPoint);

				if (directionection.IsEqual(cutDirection, 1e-6))
				{
					double relativePosition = 0;
					// The matching outline segment must also contain the contour's start point,
					// within 0.0001.
					if (CI.Geometry3D.GeomOperation.IsPointOnSegment(plateSegment, contour_w[0].StartPoint, ref relativePosition, 0.0001, 0.0001, false))
					{
						trimmedGeometry.Add(new PolyLine3D(new CI.Geometry3D.ISegment3D[] { plateSegment }));
					}
				}
			}

			// With no match, the contour itself is the only result.
			if (trimmedGeometry.Count == 0)
				trimmedGeometry.Add(contour_w);

			return trimmedGeometry;
		}

		/// <summary>
		/// plateGeometry is the same object as plateRegion.Outline, so removals from it are what
		/// ToRegion3D converts. The plate and its section are updated only when something changed.
		/// </summary>
		private static void CutPlate(IPlate plate_w)
		{
			var plateRegion = PresentationUtils.GetPolygonIn2D(plate_w.Region, plate_w.Section);
			CI.Geometry2D.IPolyLine2D plateGeometry = plateRegion.Outline;
			var plateGeometry_2d = PresentationUtils.GetPolygonIn2D(plate_w.Region, plate_w.Section);

			IEnumerable<ISegment2D> plateSegments_w = plateGeometry_2d.Outline.Segments;
			plateGeometry.Append(plateGeometry_2d.Outline);
			if (SplitPolylineAtSegments(ref plateGeometry, ref plateSegments_w))
			{
				plateGeometry.Transform(0.000001);
				var regionWithoutTR = PresentationUtils.ToRegion3D(plateRegion);

				PresentationUtils.SetGeometry(plate_w.Section, regionWithoutTR);
				plate_w.SetRegion(regionWithoutTR);
			}
		}

		private static List<CutSegment> BuildPlateGroups(IConnectedBeam beam, IList<IPlate> plates, List<CutSegment> cutSegments)
		{
			var orderedSegments = new List<CutSegment>();
			var segmentsByPlate = cutSegments.GroupBy(cutSegment => cutSegment.WeldedPlate);
			IMatrix44 lcs = beam.Lcs;
			// Output follows the order of plates. Cut segments whose plate is not listed are
			// dropped.
			for (int i = 0; i < plates.Count; i++)
			{
				var plate = plates[i];
				var plateGroup = segmentsByPlate.FirstOrDefault(group => group.Key == plate);
				if (plateGroup != null)
				{
					var polygon = new Polygon2D();
					// Starting and ending the polygon at the LCS origin closes the winding test
					// through that origin.
					polygon.Add(default(Point));
					foreach (var cutSegment in plateGroup)
					{
						foreach (var polyLine in cutSegment.PolyLines)
						{
							for (int j = 0; j < polyLine.Count; j++)
							{
								var segment = polyLine[j];
								// The first segment adds both points, and later ones add only
								// their end, because the segments are taken as continuous.
								if (j == 0)
								{
									var start = lcs.TransformToLCS(segment.StartPoint);
									var end = lcs.TransformToLCS(segment.EndPoint);
									polygon.Add(new Point(start.X, start.Y));
									polygon.Add(new Point(end.X, end.Y));
								}
								else
								{
									var end = lcs.TransformToLCS(segment.EndPoint);
									polygon.Add(new Point(end.X, end.Y));
								}
							}
						}
					}

					polygon.Add(default(Point));
					// A counter-clockwise group has its polylines reversed.
					if (!polygon.IsClockwise())
					{
						foreach (var cutSegment in plateGroup)
						{
							ReverseOrder(cutSegment.PolyLines);
						}
					}

					orderedSegments.AddRange(plateGroup);
				}
			}

			return orderedSegments;
		}

		/// <summary>
		/// Reverses both the list order and each polyline, so [A, B, C] becomes [C reversed, B
		/// reversed, A reversed]. The snapshot keeps the items that the loop overwrites.
		/// </summary>
		private static void ReverseOrder(IList<IPolyLine3D> polyLines)
		{
			var original = polyLines.ToArray();
			int j = polyLines.Count - 1;
			for (int i = 0; i < polyLines.Count; i++, j--)
			{
				polyLines[i] = CI.Geometry3D.GeomOperation.Reverse(original[j]);
			}
		}

		/// <summary>
		/// Copies first, reverses second, and adds a bridging segment built from second's new start
		/// point. It then appends second's segments and closes the result.
		/// </summary>
		private static CI.Geometry2D.IPolyLine2D MergePolyLines(CI.Geometry2D.IPolyLine2D first, CI.Geometry2D.IPolyLine2D second)
		{
			CI.Geometry2D.IPolyLine2D merged = new PolyLine2D(first);
			PresentationUtils.Reverse(ref second);
			Point? endPoint = new Point(second.StartPoint.X, second.StartPoint.Y);
			ISegment2D closingSegment = PresentationUtils.CreateLineSegment(endPoint);
			merged.Segments.Add(closingSegment);
			foreach (var segment in second.Segments)
			{
				merged.Segments.Add(segment);
			}

			merged.Close();
			return merged;
		}

		private static PartContainer CreateCuts(IConnectedBeam beam, IConnectedBeam otherBeam, IPlate[] plates)
		{
			var parts = new PartContainer();
			if (beam.Cuts != null && beam.Cuts.Count > 0)
			{
				var cutItems = CutPlates(beam);
				parts.AddRange(cutItems);
				return parts;
			}

			double ratio = CalculateCutRatio(beam, otherBeam, plates);
			var items = CutPlatesAtOffset(beam, ratio);
			// Also taken when the ratio-based cut returns no items at all.
			if (!items.Any(item => item != null))
			{
				items = CutPlatesAtOffset(beam, 0.5);
			}

			parts.AddRange(items);
			return parts;
		}
	}
}
