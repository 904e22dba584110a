using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Behaviors;
using SyneLin.Connections.Model;
using SyneLin.Connections.Sections;
using SyneLin.Connections.Shared;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace PrideZa.OpenModelLink
{
	internal partial class IdeaConProjFactory : IDisposable
	{
		/// <summary>
		/// Determines it the point is located within the segment of range ignoring original segment's ends extension.
		/// </summary>
		/// <param name="weldCandidate">Missing weld containing indexes for determining edge segment</param>
		/// <param name="weldDescriptor">WeldDescriptor containing information on where we want to place the weld (on place of current weld or missing weld).</param>
		/// <param name="weldPoint1">Original point to determine whether is located in the segment.</param>
		/// <param name="tolerance">Precision of resolution.</param>
		/// <returns>True if the point is located within the segment of range ignoring original segment's ends extension.</returns>
		private static bool IsPointInSegment(MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor, Point3D weldPoint1, double tolerance = 0.0)
		{
			double offset = 0;

			// Edge index zero tests the whole plate outline rather than one segment, with a reach
			// of four weld thicknesses, e.g. 20 for a 5 mm weld.
			if (weldCandidate.EdgeIndex == 0) {
				var isPointOn = GeomOperation.IsPointOn(
					weldCandidate.EdgePlate.Geometry.Outline,
					GeomOperation.ToIndoPoint3D(weldPoint1),
					weldDescriptor.Weld.Thickness * 4,
					weldDescriptor.Weld.Thickness * 4);
				// Only a point hit or an end overlap counts; any other result falls through to
				// false.
				if (isPointOn == IntersectionResults.Point || isPointOn == IntersectionResults.OverlapAtTheEnd)
					return true;
			} else {
				var seg = GetSegment3D(weldCandidate.EdgePlate.Geometry, weldCandidate.EdgeIndex);
				// A missing segment is logged and the method returns false.
				if (seg == null) {
					IdeaDiagnostics.GetLogger("openModelLink.IdeaConProjFactory").LogError("WeldCandidate pointing out of Edge Plate geometry outline array.");
				} else {
					// primary use of IsPointOnSegment, overlooking tolerance and extension. Small offset is needed or a point could not be determined properly.
					if (GeomOperation.IsPointOnSegment(seg, GeomOperation.ToIndoPoint3D(weldPoint1), ref offset, weldDescriptor.Weld.Thickness * 4, weldDescriptor.Weld.Thickness / 2)) {
						return true;
					} else {
						// secondary try, sidewise points should resolve with tolerance
						var pointInSegment = GeomOperation.IsPointOnSegmentRelative(seg, GeomOperation.ToIndoPoint3D(weldPoint1), out _, withExtensionAtStart: true, tolerance: tolerance);
						var pointInSegmentFromEnd = GeomOperation.IsPointOnSegmentRelative(seg, GeomOperation.ToIndoPoint3D(weldPoint1), out _, withExtensionAtStart: false, tolerance: tolerance);
						return pointInSegment || pointInSegmentFromEnd;
					}
				}
			}
			return false;
		}

		private void CleanItemFromList(List<Tuple<MissingWeldInfo, WeldDescriptor>> potencionalWelds, MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor)
		{
			// Matches are collected first and removed afterwards, because removing from the list
			// inside the foreach would throw on the next iteration.
			var cleanCandidates = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
			foreach (var weld in potencionalWelds) {
				// The object cast forces reference comparison, so a pair goes if it shares either
				// the same candidate or the same descriptor instance, even when the other item
				// differs.
				if ((object)weld.Item1 == weldCandidate || (object)weld.Item2 == weldDescriptor) {
					cleanCandidates.Add(weld);
				}
			}
			cleanCandidates.ForEach(x => potencionalWelds.Remove(x));
		}
	}
}
