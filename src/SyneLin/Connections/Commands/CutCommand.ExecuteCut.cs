/*
 * Trims a connected beam by a cutting plane that is optionally offset along its normal. It first
 * validates the beam and the plane. It then decides once whether the start end is cut (cutFirst),
 * and that choice later drives which ends of the weld lines and of the curved reference segment
 * are moved. Plate outlines are reshaped before welds because the perpendicular branch can replace
 * the working plane that the weld step then uses. The unshifted planeZX is what gets recorded in
 * beam.Cuts.
 */
using CI;
using CI.Geometry3D;
using Idea.Errors;
using SyneLin.Connections.Commands.Attr;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		internal static void ExecuteCut(IScriptExecutionContext scriptExecutionContext, IConnectionModel connModel, Plane3D planeZX, IConnectedBeam beam, double offset, IWeldDataParam bottomWeldData, IWeldDataParam topWeldData, CutOrientation orientation, CutPart partTocut)
		{
			// A beam that uses plates is only accepted here when it is curved; otherwise the cut
			// fails immediately.
			if (beam.UsePlates())
			{
				if (!ConnectedBeamTools.IsCurved(beam))
				{
					throw new ScriptingFatalException(ErrorTexts.PlatesAreNotPresent);
				}
			}
			var plates = beam.GetPlates();
			// The edge-replacement logic below assumes four-sided plate outlines, so any other
			// plate shape hands the whole cut to ApplyCut instead.
			foreach (var pair in plates)
			{
				if (pair.Value.Region.Outline.Count != 4)
				{
					ApplyCut(scriptExecutionContext, connModel, planeZX, beam, offset, bottomWeldData, topWeldData, null);
					return;
				}
			}
			var sl = beam.ReferenceLine.Segments[0];
			Vector3D vect = new Vector3D(sl.EndPoint.X - sl.StartPoint.X, sl.EndPoint.Y - sl.StartPoint.Y,
				sl.EndPoint.Z - sl.StartPoint.Z);
			vect.Normalize();
			var referenceLine = beam.GetStraightLine();
			// A zero dot product means the plane normal is perpendicular to the first reference
			// segment, so the plane never crosses the beam axis.
			if (Vector3D.DotProduct(planeZX.Normal, vect).IsZero(1e-9))
			{
				throw new ScriptingFatalException(string.Format(ErrorTexts.PlaneXZIsParallelToBeam, beam.Id));
			}
			// An offset within 1e-10 of zero reuses planeZX itself instead of building an offset
			// plane.
			Plane3D plane = offset.IsEqual(0, 1e-10) ? planeZX : planeZX.GetOffsetPlane(offset);
			Point3D intersectPlanePoint = planeZX.Intersection(ref referenceLine);
			Plane3D cutPlane = null;
			bool cutFirst;

			if (!ConnectedBeamTools.IsCurved(beam))
			{
				double fromStart = GeomOperation.Subtract(referenceLine.Point, sl.StartPoint).Magnitude;
				double fromEnd = GeomOperation.Subtract(referenceLine.Point, sl.EndPoint).Magnitude;
				// The end farther from referenceLine.Point is treated as the kept part: with
				// distances 3 to the start and 5 to the end, cutFirst is false. Equal distances
				// cut the start.
				cutFirst = fromStart.IsGreaterOrEqual(fromEnd, 1e-10);
				cutPlane = Plane3D.CreateByPointAndNormal(referenceLine.Point, referenceLine.Direction);
			}
			else
			{
				Vector3D toStart = intersectPlanePoint - sl.StartPoint.ToMediaPoint();
				Vector3D toEnd = intersectPlanePoint - sl.EndPoint.ToMediaPoint();
				var box = (CircumscribedBox)beam.BoundingBoxInLcs;
				var topPlane = (Plane3D)beam.BoundingBoxInLcs.TopSurface.GetPlane();
				var localPlane = beam.LCS.ToLocal(planeZX);
				// The cut is rejected only when the plane is parallel to both the top and bottom
				// bounding-box surfaces in local coordinates.
				if (box.IsParallel(topPlane, localPlane, out _))
				{
					var bottomPlane = (Plane3D)beam.BoundingBoxInLcs.BottomSurface.GetPlane();
					if (box.IsParallel(bottomPlane, localPlane, out _))
					{
						throw new ScriptingFatalException(ErrorTexts.UncomputableCut);
					}
				}
				// When the vectors to the two segment ends are perpendicular, distance gives no
				// answer, so partTocut decides: End cuts the end, and any other value cuts the
				// start.
				if (Vector3D.DotProduct(toStart, toEnd).IsEqual(0, 1e-10))
				{
					if (partTocut != CutPart.End)
					{
						cutFirst = true;
					}
					else
					{
						cutFirst = false;
					}
				}
				else
				{
					double distanceToStart = GeomOperation.Subtract(intersectPlanePoint.ToIndoPoint3D(), sl.StartPoint).Magnitude;
					double distanceToEnd = GeomOperation.Subtract(intersectPlanePoint.ToIndoPoint3D(), sl.EndPoint).Magnitude;
					// Unlike the straight branch, equal distances here leave cutFirst false.
					cutFirst = distanceToStart.IsGreater(distanceToEnd, 1e-10);
				}
				if (cutFirst)
				{
					// For curved beams the plane used to locate plate edges passes through the end
					// of the segment that is kept.
					cutPlane = Plane3D.CreateByPointAndNormal(sl.EndPoint.ToMediaPoint(), referenceLine.Direction);
				}
				else
				{
					cutPlane = Plane3D.CreateByPointAndNormal(sl.StartPoint.ToMediaPoint(), referenceLine.Direction);
				}
			}

			var segmentsToAlign = new List<ISegment3D>();
			foreach (var pair in plates)
			{
				var plate = pair.Value;
				var region = new Region3D();
				region.Outline = plate.Region.Outline;
				foreach (var opening in plate.Region.Openings)
				{
					region.AddOpening(opening);
				}
				// The outline edge hit by cutPlane is replaced. Its neighbours are extended as
				// lines to meet the working plane, and those two points become the new ends of the
				// cut edge.
				int cutIndex = region.Outline.Segments.GetIntersectedSegmentIndex(cutPlane);
				int previousIndex = region.Outline.GetPreviousSegmentIndex(cutIndex);
				int nextIndex = region.Outline.GetNextSegmentIndex(cutIndex);
				var previousSegment = region.Outline.Segments[previousIndex];
				var nextSegment = region.Outline.Segments[nextIndex];
				Vector3D nextDirection = nextSegment.EndPoint.GetVectorFrom(nextSegment.StartPoint).ToMediaVector();
				nextDirection.Normalize();
				Point3D endIntersection = plane.GetIntersection(nextSegment.StartPoint.ToMediaPoint(), nextDirection);
				Vector3D previousDirection = previousSegment.EndPoint.GetVectorFrom(previousSegment.StartPoint).ToMediaVector();
				previousDirection.Normalize();
				Point3D startIntersection = plane.GetIntersection(previousSegment.StartPoint.ToMediaPoint(), previousDirection);
				var cutSegment = region.Outline.Segments[cutIndex];
				startIntersection.CopyTo(cutSegment.StartPoint);
				endIntersection.CopyTo(cutSegment.EndPoint);
				if (orientation == CutOrientation.Perpendicular)
				{
					// Collects the segment preceding the next one so it can be squared to the beam
					// axis afterwards.
					int alignIndex = region.Outline.GetPreviousSegmentIndex(nextIndex);
					segmentsToAlign.Add(region.Outline.Segments[alignIndex]);
				}
				plate.Region = region;
			}

			if (orientation == CutOrientation.Perpendicular)
			{
				Plane3D projectionPlane = Plane3D.CreateByPointAndNormal(referenceLine.Point, referenceLine.Direction);
				var maxDVector = double.MaxValue;
				IPoint3D pMax = null;
				List<Tuple<double, IPoint3D>> distancesList = new List<Tuple<double, IPoint3D>>(segmentsToAlign.Count * 2);
				foreach (var seg in segmentsToAlign)
				{
					var pSeg = seg.StartPoint.ToMediaPoint();
					var dVectorSeg = projectionPlane.GetPointDistance(ref pSeg);
					distancesList.Add(new Tuple<double, IPoint3D>(dVectorSeg, seg.StartPoint));
					// Despite its name, maxDVector tracks the smallest distance, and pMax is the
					// point where that smallest distance occurs.
					if (maxDVector > dVectorSeg)
					{
						maxDVector = dVectorSeg;
						pMax = seg.StartPoint;
					}
					pSeg = seg.EndPoint.ToMediaPoint();
					var dVector7Seg = projectionPlane.GetPointDistance(ref pSeg);
					distancesList.Add(new Tuple<double, IPoint3D>(dVector7Seg, seg.EndPoint));
					if (maxDVector > dVector7Seg)
					{
						maxDVector = dVector7Seg;
						pMax = seg.EndPoint;
					}
				}
				if (pMax != null)
				{
					Plane3D pm = Plane3D.CreateByPointAndNormal(pMax.ToMediaPoint(), referenceLine.Direction);
					foreach (var pt in distancesList)
					{
						// Each point shifts along the beam direction by the smallest distance
						// minus its own, e.g. distances 12 and 20 give shifts 0 and -8, lining the
						// points up with pm.
						Vector3D pt1Vector = (maxDVector - pt.Item1) * referenceLine.Direction;
						GeomOperation.Move(pt.Item2, ref pt1Vector);
					}
					// Welds below are trimmed to the squared plane, not the offset plane.
					plane = pm;
				}
			}

			foreach (var pair in beam.InternalWelds)
			{
				var firstSegment = pair.Value.Geometry.FirstLine.Segments[0];
				Vector3D firstDirection = firstSegment.EndPoint.VectorFrom(firstSegment.StartPoint);
				firstDirection.Normalize();
				Point3D firstIntersection = plane.GetIntersection(firstSegment.StartPoint.ToMediaPoint(), firstDirection);
				var secondSegment = pair.Value.Geometry.SecondLine.Segments[0];
				Vector3D secondDirection = secondSegment.EndPoint.VectorFrom(secondSegment.StartPoint);
				secondDirection.Normalize();
				Point3D secondIntersection = plane.GetIntersection(secondSegment.StartPoint.ToMediaPoint(), secondDirection);
				// cutFirst selects which end of each weld line is moved onto the plane.
				if (cutFirst)
				{
					firstIntersection.CopyTo(firstSegment.StartPoint);
					secondIntersection.CopyTo(secondSegment.StartPoint);
				}
				else
				{
					firstIntersection.CopyTo(firstSegment.EndPoint);
					secondIntersection.CopyTo(secondSegment.EndPoint);
				}
			}

			if (ConnectedBeamTools.IsCurved(beam) && !beam.IsNonEffective())
			{
				// The reference segment end is moved to where the beam section plane at the cut
				// point meets the reference line. The connection part is then rebuilt from that
				// working line.
				Point3D pointOnBeam = beam.GetPlaneAt(cutPlane.PointOnPlane).IntersectPlaneByLine(ref referenceLine);
				if (cutFirst)
				{
					pointOnBeam.CopyTo(sl.StartPoint);
				}
				else
				{
					pointOnBeam.CopyTo(sl.EndPoint);
				}
				beam.RedefineConnectionPartUsingWorkingLine();
			}

			beam.Cuts.Add(new Cut { CuttingPlane = planeZX });
		}
	}
}
