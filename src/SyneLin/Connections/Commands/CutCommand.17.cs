/*
 * Cuts plates against a circular hollow section beam by moving plate edges onto the circle of its
 * outer size plus a roll radius, then tidies and creates welds along the trimmed edges. First,
 * three orientation angles are taken from the cut beam. Each cutting plate that touches the
 * cutting beam's body is then processed: its edges parallel to the longest edge are clipped in the
 * cutting beam's local YZ plane. A shared SegmentEndpointFilter records the moved endpoints so the
 * trimmed edge can be found again. That edge then drives weld removal, weld extension or new weld
 * creation.
 */
using CI;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Both connection and the plate, weld and beam objects passed in are changed in place.
		/// Plates that do not touch the cutting beam, or whose edges miss the circle, are left
		/// unchanged.
		/// </summary>
		internal static void ApplyPlateCuts(IConnectionModel connection, IScriptExecutionContext context, IConnectedBeam cuttedBeam, IPlate[] cuttingPlates, IConnectedBeam cuttingBeam, CssSteelCircularHollow hssSectionType, double rollRadii, IWeldDataParam cuttingWeld, IWeldDataParam beamBodyWeld)
		{
			Point point = default, point2 = default;
			// Non-null only for substructure members; later steps switch on this for orientation,
			// stiffener weld cleanup and weld matching.
			MemberInSubstructure memberInSubstructure = cuttedBeam as MemberInSubstructure;
			int num = cuttingPlates.Length;
			IBeamProperties beamProperties;
			// A stub takes its orientation from its parent beam's properties instead of its own.
			if ((cuttedBeam.BeamType & BeamType.Stub) != 0)
			{
				beamProperties = (cuttedBeam as BeamSegmentStub).ParentBeam.Properties;
			}
			else
			{
				beamProperties = cuttedBeam.Properties;
			}
			double rotation = beamProperties.Rotation;
			// num2 holds the pitch and num3 the direction angle; both stay 0 until one of the
			// placement branches below sets them.
			double num2 = 0.0;
			double num3 = 0.0;
			PlacementDefinitionType placementType = beamProperties.PlacementType;
			// Substructure members take their angles from the X axis of their LCS matrix. This
			// takes precedence over the placement type.
			if (memberInSubstructure != null)
			{
				double num4;
				double num5;
				(memberInSubstructure.Lcs as Matrix44).AxisX.ToMediaVector().GetAngles(out num4, out num5);
				// The second angle is negated here, as in the direction-vector branch below,
				// before serving as pitch.
				num5 *= -1.0;
				num3 = num4;
				num2 = num5;
			}
			else if (placementType == PlacementDefinitionType.RotationsOfX)
			{
				num2 = beamProperties.Pitch;
				num3 = beamProperties.Direction;
			}
			else if (placementType == PlacementDefinitionType.Lcs || placementType == PlacementDefinitionType.DirectionVector)
			{
				double num6;
				double num7;
				// For LCS and direction-vector placement, the angles come from the direction of
				// the cut beam's line representation.
				cuttedBeam.GetLineRepresentation().Direction.GetAngles(out num6, out num7);
				num7 *= -1.0;
				num3 = num6;
				num2 = num7;
			}
			else
			{
				// Any other placement type stops the whole command, so no plate is cut.
				throw new Exception(Resources.UnexpectedOrientation);
			}
			for (int i = 0; i < num; i++)
			{
				SegmentEndpointFilter segmentFilter = new SegmentEndpointFilter();
				IPlate plate = cuttingPlates[i];
				// A copy of the plate outline, compared against the body plates of the cutting
				// beam.
				Polygon3D polygon3D = new Polygon3D(plate.GetGraphicModelPlate().Polygon);
				bool flag = false;
				// A plate is processed only if it shares a line of nonzero length with a body
				// plate of the cutting beam. That body plate's outline is tested at two offsets
				// along its normal; the loop stops at the first match.
				foreach (IPlate item in cuttingBeam.BeamBody.Plates)
				{
					Polygon3D polygon3D2 = new Polygon3D(item.GetGraphicModelPlate().Polygon);
					System.Windows.Media.Media3D.Vector3D normal = item.Plane.NormalVector;
					normal = GeomOperation.GetVectorWithNewLength(normal, -1.0 * item.Thickness / 2.0);
					GeomOperation.Translate(polygon3D2, normal);
					if (GeomFunctions.GetSharedLine(polygon3D2, polygon3D).Length > 0.0)
					{
						flag = true;
						break;
					}
					// A second translation is applied on top of the first, so the outline is
					// tested again at a further offset.
					normal = GeomOperation.GetVectorWithNewLength(normal, -1.0 * item.Thickness);
					GeomOperation.Translate(polygon3D2, normal);
					if (GeomFunctions.GetSharedLine(polygon3D2, polygon3D).Length > 0.0)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					continue;
				}
				// Radius of the cutting circle, centred on the cutting beam axis; for example 100
				// + 5 gives 105.
				double d = hssSectionType.D + rollRadii;
				ISegment3D[] array = plate.GetGraphicModelPlate().Polygon.Segments.ToArray();
				// Edges parallel to the longest edge (|dot| within tolerance of 1, either
				// direction) are the ones clipped; the longest edge itself is always among them.
				ISegment3D lineSegment3D = array.OrderByDescending(GeomOperation.GetLength).First();
				System.Windows.Media.Media3D.Vector3D vectorWithNewLength = lineSegment3D.EndPoint.ToPoint3D() - lineSegment3D.StartPoint.ToPoint3D();
				vectorWithNewLength.Normalize();
				List<ISegment3D> list = new List<ISegment3D>();
				for (int j = 0; j < array.Length; j++)
				{
					ISegment3D segment3D = array[j];
					System.Windows.Media.Media3D.Vector3D vectorWithNewLength2 = segment3D.EndPoint.ToPoint3D() - segment3D.StartPoint.ToPoint3D();
					vectorWithNewLength2.Normalize();
					if (GeomOperation.AreStrictlyEqual(Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(vectorWithNewLength, vectorWithNewLength2)), 1.0, 1.7453292519057202E-05))
					{
						list.Add(segment3D);
					}
				}
				ISegment3D[] array2 = list.ToArray();
				bool flag2 = false;
				// The filter is reset for each plate, so ReferenceSegment only reflects endpoints
				// moved on this plate.
				segmentFilter.StartPoint = null;
				segmentFilter.EndPoint = null;
				segmentFilter.ReferenceSegment = null;
				for (int k = 0; k < array2.Length; k++)
				{
					ISegment3D iSegment3D4 = array2[k];
					// Each edge is brought into the cutting beam's LCS and its Y and Z are taken
					// as 2D coordinates, so the circle is centred at the origin (num8, num9).
					IPoint3D point3D = cuttingBeam.Lcs.TransformToLCS(iSegment3D4.StartPoint);
					IPoint3D point3D2 = cuttingBeam.Lcs.TransformToLCS(iSegment3D4.EndPoint);
					point = new Point(point3D.Y, point3D.Z);
					point2 = new Point(point3D2.Y, point3D2.Z);
					double num8 = 0.0;
					double num9 = 0.0;
					Point p1;
					Point p2;
					int lineCircleIntersections = LineCircleIntersection(num8, num9, d, point, point2, out p1, out p2);
					if (lineCircleIntersections == 0)
					{
						continue;
					}
					bool flag3 = false;
					bool flag4 = false;
					// With a single intersection, one output is NaN; whichever is not NaN is
					// checked against the segment with tolerance 1E-07.
					if (lineCircleIntersections == 1)
					{
						if (double.IsNaN(p1.X) && double.IsNaN(p1.Y))
						{
							flag4 = GeomOperation.IsPointOnSegment(point, point2, p2, 1E-07);
						}
						else
						{
							flag3 = GeomOperation.IsPointOnSegment(point, point2, p1, 1E-07);
						}
					}
					if (lineCircleIntersections > 1)
					{
						flag3 = GeomOperation.IsPointOnSegment(point, point2, p1, 1E-07);
						flag4 = GeomOperation.IsPointOnSegment(point, point2, p2, 1E-07);
					}
					bool noneOnSegment = !flag3 && !flag4;
					bool bothOnSegment = flag3 && flag4;
					// When both intersections lie on the edge, the one whose global point is
					// closer to the cut beam's line point is kept. For example, at distances 40
					// and 60 the first one is kept.
					if (noneOnSegment || bothOnSegment)
					{
						if (noneOnSegment)
						{
							continue;
						}
						IPoint3D beamPoint = cuttedBeam.GetLineRepresentation().Point.ToPoint();
						Point3D firstLocal = new Point3D
						{
							X = 0.0,
							Y = p1.X,
							Z = p1.Y
						};
						Point3D secondLocal = new Point3D
						{
							X = 0.0,
							Y = p2.X,
							Z = p2.Y
						};
						IPoint3D firstGlobal = cuttingBeam.Lcs.TransformToGCS(firstLocal);
						IPoint3D secondGlobal = cuttingBeam.Lcs.TransformToGCS(secondLocal);
						Vector3D vector3D = new Vector3D(beamPoint, firstGlobal);
						double firstDistance = vector3D.Magnitude;
						vector3D = new Vector3D(beamPoint, secondGlobal);
						double secondDistance = vector3D.Magnitude;
						if (firstDistance > secondDistance)
						{
							flag3 = false;
							flag4 = true;
						}
						else
						{
							flag3 = true;
							flag4 = false;
						}
					}
					if (!flag3 && !flag4)
					{
						continue;
					}
					Point3D point3D3;
					if (flag3)
					{
						Point3D point4 = new Point3D
						{
							X = 0.0,
							Y = p1.X,
							Z = p1.Y
						};
						point3D3 = point4;
					}
					else
					{
						Point3D point5 = new Point3D
						{
							X = 0.0,
							Y = p2.X,
							Z = p2.Y
						};
						point3D3 = point5;
					}
					// The chosen 2D point is lifted back to 3D with local X = 0 and transformed to
					// global coordinates.
					System.Windows.Media.Media3D.Point3D point3D4 = cuttingBeam.Lcs.TransformToGCS(point3D3).ToPoint3D();
					System.Windows.Media.Media3D.Point3D pt2 = iSegment3D4.EndPoint.ToPoint3D();
					// The orientation matrix applies roll, pitch and direction in turn, each
					// skipped when within 1E-09 of zero.
					Matrix44 transformationMatrix = new Matrix44();
					if (!rotation.IsZero(1E-09))
					{
						transformationMatrix.Rotate(rotation, transformationMatrix.AxisX);
					}
					if (!num2.IsZero(1E-09))
					{
						transformationMatrix.Rotate(num2, new Vector3D(0.0, 1.0, 0.0));
					}
					if (!num3.IsZero(1E-09))
					{
						transformationMatrix.Rotate(num3, new Vector3D(0.0, 0.0, 1.0));
					}
					// Both planes pass through the edge's original end point; their normals are
					// the matrix's Y and Z axes.
					Plane3D plane3D2 = new Plane3D
					{
						PointOnPlane = pt2,
						NormalVector = transformationMatrix.AxisY.ToMediaVector()
					};
					Plane3D plane3D3 = plane3D2;
					Plane3D plane3D4 = new Plane3D
					{
						PointOnPlane = pt2,
						NormalVector = transformationMatrix.AxisZ.ToMediaVector()
					};
					StraightLine straightLine = cuttingBeam.GetLineRepresentation();
					System.Windows.Media.Media3D.Vector3D direction = straightLine.Direction;
					// A line through the circle point along the cutting beam's direction is
					// intersected with the Z-normal plane first. The Y-normal plane is used only
					// if that gives NaN, for example when the line is parallel to the plane.
					System.Windows.Media.Media3D.Point3D point3D5 = GeomFunctions.LineIntersectPlane(plane3D4, point3D4, direction);
					if (point3D5.IsNaN())
					{
						point3D5 = GeomFunctions.LineIntersectPlane(plane3D3, point3D4, direction);
						if (point3D5.IsNaN())
						{
							flag2 = false;
							continue;
						}
					}
					// The endpoint that the kept intersection belongs to is overwritten in the
					// plate geometry and stored in the filter. A start or end point may be moved
					// this way.
					if (flag3)
					{
						point3D5.CopyTo(iSegment3D4.StartPoint);
						segmentFilter.StartPoint = iSegment3D4.StartPoint;
					}
					else
					{
						point3D5.CopyTo(iSegment3D4.EndPoint);
						segmentFilter.EndPoint = iSegment3D4.EndPoint;
					}
					flag2 = true;
				}
				// The trimmed edge is looked up among all plate edges by the recorded endpoints,
				// first in the same direction, then reversed; it stays null if none match.
				segmentFilter.ReferenceSegment = array.FirstOrDefault(segmentFilter.IsSameEndpointsForward) ?? array.FirstOrDefault(segmentFilter.IsSameEndpointsReversed);
				// Plates with no moved edge skip the weld handling, including the stiffener
				// cleanup.
				if (!flag2)
				{
					continue;
				}
				List<IWeld> welds = new List<IWeld>(plate.Welds);
				// For members outside a substructure, longitudinal welds between two stiffener
				// plates are removed when their target edge no longer matches any edge of the
				// second plate after the cut.
				if (memberInSubstructure == null)
				{
					for (int l = 0; l < welds.Count; l++)
					{
						IWeld iWeld = welds[l];
						IPlate part = iWeld.ConnectedParts[0] as IPlate;
						IPlate part2 = iWeld.ConnectedParts[1] as IPlate;
						ICompoundConnectionPart compoundConnectionPart3 = part != null ? part.AsICompoundConnectionPart() : null;
						ICompoundConnectionPart compoundConnectionPart4 = part2 != null ? part2.AsICompoundConnectionPart() : null;
						if (!(compoundConnectionPart3 is IConnectedBeam iConnectedBeam))
						{
							continue;
						}
						if (!(compoundConnectionPart4 is IConnectedBeam iConnectedBeam2))
						{
							continue;
						}
						if (iConnectedBeam.IsStiffener() && iConnectedBeam2.IsStiffener() && iWeld.WeldType == WeldLinePlacemet.LongitudinalWelds)
						{
							LineSegmentFilter lineSegmentFilter = new LineSegmentFilter();
							IPlate plate2 = iWeld.ConnectedParts[1] as IPlate;
							lineSegmentFilter.LineSegment = iWeld.Geometry.LineToEdge.Segments[0] as ILineSegment3D;
							if (!plate2.GetGraphicModelPlate().GetSegments().Any(lineSegmentFilter.IsLineSegment))
							{
								connection.RemoveWeld(iWeld);
							}
						}
					}
				}
				// No reference edge means there is no line to weld along.
				if (segmentFilter.ReferenceSegment == null)
				{
					continue;
				}
				// Beam-body plates use beamBodyWeld and other plates use cuttingWeld; a null value
				// or type None skips welding.
				IWeldDataParam weldData = plate.IsBeamBody() ? beamBodyWeld : cuttingWeld;
				if (weldData != null && weldData.WeldType != WeldTypeCode.None)
				{
					// These steps need at least two parallel edges. The plane through the first
					// edge's midpoint, normal to it, cuts the second edge; the distance between
					// those points is the plate width num12.
					ISegment3D iSegment3D5 = array2[0];
					System.Windows.Media.Media3D.Vector3D vector3D3 = iSegment3D5.EndPoint.ToPoint3D() - iSegment3D5.StartPoint.ToPoint3D();
					LineSegment3D lineSegment3D2 = array2[1] as LineSegment3D;
					IPoint3D result = null;
					GeomOperation.GetPointOnSegment(iSegment3D5, 0.5, ref result);
					Plane3D plane3D5 = new Plane3D
					{
						PointOnPlane = result.ToPoint3D(),
						NormalVector = vector3D3
					};
					IPoint3D point3D6 = GeomFunctions.SegmentIntersectPlane(plane3D5, lineSegment3D2).ToPoint();
					double num12 = GeomOperation.Distance(result, point3D6);
					// Each body plate of the cutting beam is a candidate partner; the reference
					// edge's endpoints are projected onto its plane along its normal.
					foreach (IPlate plate3 in cuttingBeam.BeamBody.Plates)
					{
						StraightLine straightLine2 = new StraightLine
						{
							Point = segmentFilter.ReferenceSegment.StartPoint.ToPoint3D(),
							Direction = plate3.Plane.NormalVector
						};
						StraightLine straightLine3 = new StraightLine
						{
							Point = segmentFilter.ReferenceSegment.EndPoint.ToPoint3D(),
							Direction = plate3.Plane.NormalVector
						};
						IPoint3D middlePoint = GeomOperation.Intersect(plate3.Plane, ref straightLine2).ToPoint();
						IPoint3D iPoint3D = GeomOperation.Intersect(plate3.Plane, ref straightLine3).ToPoint();
						// Projections that fail, or that fall beyond the plate's reach with the
						// roll radius, give no weld on this plate.
						if (middlePoint.IsNaN() || iPoint3D.IsNaN() || !IsWithinPlateReach(plate3, segmentFilter.ReferenceSegment, middlePoint, iPoint3D, rollRadii))
						{
							continue;
						}
						List<System.Windows.Media.Media3D.Point3D> list2 = new List<System.Windows.Media.Media3D.Point3D>();
						bool flag5 = GeomOperation.GetPointPosition(plate3.GetGraphicModelPlate().Polygon, middlePoint, AbsPointPositionTolerance, 0.0001, false) == IntersectionResults.Inside;
						bool flag6 = GeomOperation.GetPointPosition(plate3.GetGraphicModelPlate().Polygon, iPoint3D, AbsPointPositionTolerance, 0.0001, false) == IntersectionResults.Inside;
						// If both projected ends lie inside the plate, they form the weld line
						// directly. Otherwise GetCutPoints trims it, given only the inside end or,
						// when neither is inside, both.
						if (flag5 && flag6)
						{
							list2.Add(middlePoint.ToPoint3D());
							list2.Add(iPoint3D.ToPoint3D());
						}
						else if (flag5 && !flag6)
						{
							list2 = GetCutPoints(plate3, segmentFilter.ReferenceSegment, middlePoint, null);
						}
						else if (!flag5 && flag6)
						{
							list2 = GetCutPoints(plate3, segmentFilter.ReferenceSegment, null, iPoint3D);
						}
						else
						{
							list2 = GetCutPoints(plate3, segmentFilter.ReferenceSegment, middlePoint, iPoint3D);
						}
						// Only a weld line with exactly two points is used.
						if (list2.Count != 2)
						{
							continue;
						}
						LineSegment3D iSegment3D6 = new LineSegment3D
						{
							StartPoint = list2[0].ToPoint(),
							EndPoint = list2[1].ToPoint()
						};
						PolyLine3D polyLine3D = new PolyLine3D(new ISegment3D[1] { iSegment3D6 });
						PolyLine3D polyLine3D2 = new PolyLine3D(new ISegment3D[1] { segmentFilter.ReferenceSegment });
						double length3 = polyLine3D.Length;
						double length4 = polyLine3D2.Length;
						// Weld line length over edge length, and plate width over thickness. For
						// example, 25/100 = 0.25 and 20/10 = 2.0; that exact pair is skipped.
						double num13 = length3 / length4;
						double num14 = num12 / plate.Thickness;
						if (num13.IsEqual(0.25, 1E-10) && num14.IsEqual(2.0, 1E-10))
						{
							continue;
						}
						int num15 = plate.Welds.Count;
						bool flag7 = false;
						IWeld iWeld2 = null;
						ISegment3D iSegment3D7 = null;
						ISegment3D iSegment3D8 = null;
						// If the plate already has a weld on the reference edge, that weld is
						// extended instead of creating a new one.
						if (num15 > 0)
						{
							if (memberInSubstructure != null)
							{
								// Substructure members match the weld through the filter. Others
								// match a weld whose target edge has the same start and end as the
								// reference edge, in that order, within 1E-10.
								IWeld iWeld3 = plate.Welds.FirstOrDefault(segmentFilter.IsWeldOnSegment);
								if (iWeld3 != null)
								{
									iWeld2 = iWeld3;
									iSegment3D7 = iWeld2.Geometry.LineFromEdge.Segments[0];
									flag7 = true;
								}
							}
							else
							{
								foreach (IWeld item2 in plate.Welds)
								{
									iWeld2 = item2;
									iSegment3D7 = iWeld2.Geometry.LineFromEdge.Segments[0];
									iSegment3D8 = iWeld2.Geometry.LineToEdge.Segments[0];
									flag7 = GeomOperation.IsEqual(iSegment3D8.StartPoint, segmentFilter.ReferenceSegment.StartPoint, 1E-10) && GeomOperation.IsEqual(iSegment3D8.EndPoint, segmentFilter.ReferenceSegment.EndPoint, 1E-10);
									if (flag7)
									{
										break;
									}
								}
							}
						}
						if (num15 > 0 && flag7)
						{
							List<IWeldable> list3 = new List<IWeldable>(iWeld2.ConnectedParts);
							list3.Add(plate3);
							List<IWeldable> parts = list3;
							iWeld2.ConnectedParts = parts.ToArray();
							// A matching weld gains this body plate as a connected part. Its
							// source line is extended to the new line's end when only the end
							// projection was inside, and otherwise to its start.
							if (flag6 && !flag5)
							{
								iSegment3D7.StartPoint = iSegment3D6.EndPoint;
							}
							else
							{
								iSegment3D7.EndPoint = iSegment3D6.StartPoint;
							}
							continue;
						}
						// With no matching weld, a new one runs from the new line on the body
						// plate to the reference edge, and is assigned to the cut beam.
						IWeld iWeld4 = connection.Structure.CreateWeld(context, plate3, plate, weldData);
						WeldGeometry defaultWeldGeometry = new WeldGeometry();
						iWeld4.Geometry = defaultWeldGeometry;
						defaultWeldGeometry.LineFromEdge = polyLine3D;
						defaultWeldGeometry.LineToEdge = polyLine3D2;
						iWeld4.AssignToBeam(cuttedBeam);
					}
				}
			}
		}
	}
}
