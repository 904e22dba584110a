/*
 * Moves existing points in place by running a line through each point along the given direction
 * and copying onto it the point that GetNearestPointOn returns for another plane. Plate edges are
 * handled segment by segment: a segment moves only when both its ends lie within 0.001 of a
 * plate's upper face, and then both ends go to that plate's lower face. Weld edges are handled
 * point by point, through ProjectPolyLinePoints and ProjectPoint. Every caller's polylines change,
 * because CopyTo writes into their own point objects.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
				private static void ProjectPlateEdges(Vector3D direction, CI.Geometry3D.Plane3D beamPlateFaceUpp, CI.Geometry3D.Plane3D beamPlateFaceLow,
						CI.Geometry3D.Plane3D plateFaceUpp, CI.Geometry3D.Plane3D plateFaceLow, CI.Geometry3D.IPolyLine3D edges)
				{
						// A segment with only one end on an upper face is left as it is.
						foreach (var seg in edges.Segments)
						{
								if (Math.Abs(plateFaceUpp.GetDistance(seg.StartPoint)) < 0.001)
								{
										if (Math.Abs(plateFaceUpp.GetDistance(seg.EndPoint)) < 0.001)
										{
												var startPoint = seg.StartPoint.ToMediaPoint();
												var startLine = new CI.Geometry3D.StraightLine(ref startPoint, ref direction);
												var plateStartPoint = plateFaceLow.GetNearestPointOn(ref startLine);

												var endPoint = seg.EndPoint.ToMediaPoint();
												var endLine = new CI.Geometry3D.StraightLine(ref endPoint, ref direction);
												var plateEndPoint = plateFaceLow.GetNearestPointOn(ref endLine);

												plateStartPoint.CopyTo(seg.StartPoint);
												plateEndPoint.CopyTo(seg.EndPoint);
												// Skips the beam-plate test, so a segment already
												// moved is not tested again with its new points.
												continue;
										}
								}
								if (Math.Abs(beamPlateFaceUpp.GetDistance(seg.StartPoint)) < 0.001)
								{
										if (Math.Abs(beamPlateFaceUpp.GetDistance(seg.EndPoint)) < 0.001)
										{
												var startPoint = seg.StartPoint.ToMediaPoint();
												var startLine = new CI.Geometry3D.StraightLine(ref startPoint, ref direction);
												var plateStartPoint = beamPlateFaceLow.GetNearestPointOn(ref startLine);

												var endPoint = seg.EndPoint.ToMediaPoint();
												var endLine = new CI.Geometry3D.StraightLine(ref endPoint, ref direction);
												var plateEndPoint = beamPlateFaceLow.GetNearestPointOn(ref endLine);

												plateStartPoint.CopyTo(seg.StartPoint);
												plateEndPoint.CopyTo(seg.EndPoint);
										}
								}
						}
				}


				private static void ProjectWeldGeometry(CI.Geometry3D.Plane3D beamPlateFaceLow,
						CI.Geometry3D.Plane3D beamPlateFaceUpp, Vector3D direction, IWeldGeometry weld)
				{
						// The low face goes in as the source plane, so weld points near
						// beamPlateFaceLow are moved toward beamPlateFaceUpp. This is the reverse
						// of the edge case.
						IPolyLine3D upper = weld.BeamUpperEdge;
						ProjectPolyLinePoints(beamPlateFaceLow, beamPlateFaceUpp, direction, upper);


						IPolyLine3D lower = weld.BeamLowerEdge;
						ProjectPolyLinePoints(beamPlateFaceLow, beamPlateFaceUpp, direction, lower);
				}

				private static void ProjectPolyLinePoints(Plane3D platePlane, Plane3D beamPlane, Vector3D direction, IPolyLine3D upper)
				{
						for (int i = 0; i < upper.Segments.Count; i++)
						{
								ISegment3D segment = upper[i];
								// Start points are taken only from the first segment, so an open
								// chain of 3 segments visits 4 points rather than 6.
								if (i == 0)
								{
										var startPoint = segment.StartPoint;
										ProjectPoint(platePlane, beamPlane, direction, startPoint);
								}

								var endPoint = segment.EndPoint;
								ProjectPoint(platePlane, beamPlane, direction, endPoint);
						}
				}

				private static void ProjectPoint(Plane3D platePlane, Plane3D beamPlane, Vector3D direction, IPoint3D endPoint)
				{
						// Points farther than 1e-3 from the source plane keep their position.
						if (Math.Abs(platePlane.GetDistance(endPoint)) < 1e-3)
						{
								var endPointConverted = endPoint.ToMediaPoint();
								var endBeamLine = new CI.Geometry3D.StraightLine(ref endPointConverted, ref direction);
								beamPlane.GetNearestPointOn(ref endBeamLine).CopyTo(endPoint);
						}
				}

#region private methods

				/// <summary>
				/// Any code other than UpperSide, not only a lower side, gives -1.
				/// </summary>
				internal static int GetSideSign(PlateSideCode isUpperSide) => isUpperSide == PlateSideCode.UpperSide ? 1 : -1;
#endregion
		}
}
