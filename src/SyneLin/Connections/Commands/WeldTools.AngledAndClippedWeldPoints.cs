/*
 * Finds where straight edges of plate A can be welded to plate B and appends each matching plate A
 * edge to weldLines and its weld point to weldPoints at the same index. The angled search pairs
 * edges of the two plates that are near-parallel and lie within half the combined thickness plus a
 * tolerance. The clipped search takes plate A edges lying parallel to plate B's plane and clips
 * them against plate B's outline, grown in 2D. Both searches read outlines and openings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	public static partial class WeldTools
	{
		/// <summary>
		/// For each plate A edge, only the first close enough plate B edge is kept, because the
		/// inner loop breaks on a match.
		/// </summary>
		private static void FindAngledWeldPoints(
			IPlate plateA,
			IPlate plateB,
			List<ISegment3D> weldLines,
			List<IPoint3D> weldPoints,
			double distanceTolerance,
			double angleTolerance)
		{
			var lines1 = plateA.Region.Outline.Segments.ToList();
			plateA.Region.Openings.ForEach(x => lines1.AddRange(x.Segments));
			var lines2 = plateB.Region.Outline.Segments.ToList();
			plateB.Region.Openings.ForEach(x => lines2.AddRange(x.Segments));
			foreach (var line1 in lines1)
				foreach (var line2 in lines2)
					if (line1 is ILineSegment3D newLine1 && line2 is ILineSegment3D)
					{
						var ls1 = (Point3D)newLine1.EndPoint - (Point3D)newLine1.StartPoint;
						var ls2 = (Point3D)line2.EndPoint - (Point3D)line2.StartPoint;
						var angle = Math.Abs(GeomOperation.GetAngle(ls1, ls2));
						// An angle near π means the edges run opposite ways, so it is folded to
						// near zero and reversed edges still match.
						if (angle + angleTolerance * Math.PI / 180 >= Math.PI) angle = Math.Abs(angle - Math.PI);
						if (angle <= angleTolerance * Math.PI / 180)
						{
							var dir2 = ls2.Normalize;
							var p2p11 = (Point3D)newLine1.StartPoint - (Point3D)line2.StartPoint;
							var p2p12 = (Point3D)newLine1.EndPoint - (Point3D)line2.StartPoint;
							// This is the length of line2, because ls2 is projected onto its own
							// unit vector.
							double length2 = Vector3D.DotProduct(dir2, ls2);
							double projStart = Vector3D.DotProduct(dir2, p2p11);
							double projEnd = Vector3D.DotProduct(dir2, p2p12);
							// Plate A's endpoints are projected onto line2 and clamped to [0,
							// length2]. Example: with line2 from 0 to 10 and line1 projecting to 4
							// and 14, the overlap is [4,10] and its middle is 7.
							var overlapStart = Math.Max(0, Math.Min(projStart, projEnd));
							var overlapEnd = Math.Min(length2, Math.Max(projStart, projEnd));
							var overlapMid = (overlapStart + overlapEnd) / 2;
							if (overlapMid < 0 || overlapMid > length2) continue;
							// This maps overlapMid back to a parameter on line1. In the example,
							// (7−4)/(14−4) gives u = 0.3.
							var u = MathUtils.LinearInterpolation(projStart, 0, projEnd, 1, overlapMid, true);
							var point1Weld = newLine1.StartPoint.GetFromPointAndParam(newLine1.EndPoint, u);
							var v1n = line2.StartPoint.ToMediaPoint() + overlapMid * dir2.ToMediaVector();
							// The gap between facing edges is measured from mid-plane to
							// mid-plane, so half of each thickness is removed first.
							if (GeomOperation.Distance(point1Weld, v1n.ToIndoPoint3D()) - (plateB.Thickness + plateA.Thickness) / 2 <= distanceTolerance)
							{
								weldLines.Add(line1);
								weldPoints.Add(point1Weld);
								break;
							}
						}
					}
		}
		private static void FindClippedWeldPoints(
			IPlate plateA,
			IPlate plateB,
			List<ISegment3D> weldLines,
			List<IPoint3D> weldPoints,
			double distanceTolerance,
			double angleTolerance)
		{
			ClipperController clipperCont = new ClipperController(5d, 1e+08, false);
			var lines1 = plateA.Region.Outline.Segments.ToList();
			plateA.Region.Openings.ForEach(x => lines1.AddRange(x.Segments));
			foreach (var segment in lines1)
			{
				if (segment is ILineSegment3D lineSegm)
				{
					var ls1 = (Point3D)lineSegm.EndPoint - (Point3D)lineSegm.StartPoint;
					// A result near zero means the edge runs parallel to plate B's plane. The
					// comparison with sin(tolerance) allows a small tilt.
					var dirDot = Math.Abs(Vector3D.DotProduct(-plateB.Plane.NormalVector.ToVector3D(), ls1.Normalize));
					if (dirDot >= 0 && dirDot <= Math.Sin(angleTolerance * Math.PI / 180))
					{
						var p1Mid = lineSegm.StartPoint.GetFromPointAndParam(lineSegm.EndPoint, 0.5);
						if (Math.Round(Math.Abs(GeomOperation.GetDistance(plateB.Plane, p1Mid)) - (plateB.Thickness + plateA.Thickness) / 2, 5) <= distanceTolerance)
						{
							IRegion2D region2D = GeomOperation.ConvertTo2D(plateB.LCS, plateB.Region);
							OffsetController offsetter = new OffsetController(5d, 1e+08, false);
							// Plate B's outline is grown by half of plate A's thickness plus a
							// small margin, so an edge resting on plate B's face still falls
							// inside it after clipping.
							var offsetSize = 0.0005 + plateA.Thickness / 2;
							IRegion2D result = offsetter.Offset(region2D, offsetSize, JoinType.jtMiter, EndType.etClosedPolygon, 0d);
							var line2d = GeomOperation.ConvertTo2D(lineSegm, plateB.LCS);
							var startLocal = plateB.LCS.TransformToLCS(lineSegm.StartPoint);
							var start2d = new System.Windows.Point(startLocal.X, startLocal.Y);
							PolyLine2D prerez = new PolyLine2D();
							prerez.StartPoint = start2d;
							prerez.Segments.Add(line2d);
							// The controller is shared by every segment, so it must be cleared
							// before adding the next region and polyline.
							clipperCont.Clear();
							clipperCont.AddRegion(result, PolyType.ptClip);
							clipperCont.AddPolyLine(prerez, PolyType.ptSubject);
							var polys = clipperCont.Intersection().ToArray();
							if (polys.Length > 0)
							{
								// The middle of the first clipped piece is mapped back to a
								// parameter along the 2D edge and then to the 3D segment.
								var p1 = polys.First().GetPoint(0);
								var p2 = polys.First().GetPoint(1);
								var midPoint = GeomOperation.GetPointBetween(p1, p2, 0.5);
								double relativePosition = 0;
								GeomOperation.IsPointOnSegment(line2d, ref start2d, ref midPoint, 1e-05, out relativePosition);
								var weldPoint = lineSegm.StartPoint.GetFromPointAndParam(lineSegm.EndPoint, relativePosition);
								if (Math.Round(Math.Abs(GeomOperation.GetDistance(plateB.Plane, weldPoint)) - (plateB.Thickness + plateA.Thickness) / 2, 5) <= distanceTolerance)
								{
									var localPoint = midPoint.ToMediaPoint3D().ToIndoPoint3D();
									weldLines.Add(lineSegm);
									weldPoints.Add(weldPoint);
								}
							}
						}
					}
				}
			}
		}
	}
}
