/*
 * Cuts a connected beam's plates and creates the welds between the beam's plate end surfaces and
 * the plates of the original beam's member. Solid or circular beams only get their previously
 * welded plates marked unweldable, and SurfaceAll hands the whole cut to CutPlateWithAllBeams.
 * Otherwise the beam's plates are grouped into weldable segments. For each end surface, a plate of
 * the original member is chosen by orientation and distance, and the end line is clipped against
 * that plate's region with one reused Clipper controller. A weld carrying a reference line and a
 * weld line is then added unless one already uses that reference line.
 */
using System;
using System.Linq;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Tools;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using System.Collections.Generic;
using Singletons;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Main class of cut command implementation
	/// </summary>
	public partial class CutCommand : ConnectionCommandBase
	{
        /// <summary>
        /// The offset argument serves two purposes: it is the angle tolerance for plate orientation
        /// and the distance tolerance for an end lying in a plate's mid-plane.
        /// </summary>
        static void CutConnectedBeams(
            IConnectionModel model,
            IScriptExecutionContext context,
            IConnectedBeam beam, IPlate[] plates,
            IConnectedBeam originalBeam,
            double endSpacing,
            IWeldDataParam defaultEndWeld, IWeldDataParam defaultSideWeld,
            CutMethod cutMethod,
            double offset,
            List<CutSegment> originalWeldableObjects,
            List<(IPlate, IPlate)> previouslyWeldedPlates)
        {
            // Either the connected beam or the original beam being solid or circular is enough to
            // skip cutting; both are null-checked here, and a null originalBeam leaves no plates
            // to weld further down.
            if ((originalBeam != null && originalBeam.GetBeamType() == BeamType.Solid) ||
                beam != null && beam.GetBeamType() == BeamType.Solid ||
                originalBeam != null && originalBeam.HasCircularSection() ||
                beam != null && beam.HasCircularSection())
            {
                // No welds are created on this path; plates welded earlier are only marked
                // unweldable for this beam before returning.
                PlateTools.SetUnweldableToWeldableObjects(previouslyWeldedPlates, model, context, beam);
                return;
            }

            // This controller is shared by every end surface and polyline below and is cleared
            // before each intersection.
            var connectionPolygons = new ClipperController(5, 1e+08, false);

            if (cutMethod == CutMethod.SurfaceAll)
            {
                CutPlateWithAllBeams(model, context, beam, originalBeam, defaultEndWeld, defaultSideWeld, connectionPolygons, null);

                // Welds are updated before the plates are marked unweldable, the same order as the
                // early exit above but with the update step added.
                PlateTools.UpdateWeldsOfWeldableObjects(previouslyWeldedPlates, model, context, beam);
                PlateTools.SetUnweldableToWeldableObjects(previouslyWeldedPlates, model, context, beam);
                return;
            }


			if (beam != null)
			{
				if (beam.IsBeam())
				{
					try
					{
                        // If grouping throws, the error is logged and the caller's original list
                        // is kept, so weld creation still runs on it.
                        originalWeldableObjects = BuildPlateGroups(beam, plates, originalWeldableObjects);

                    }
					catch (Exception ex)
					{
						logger.LogError(MessageResources.GetString(33483), ex, null);
					}
				}
			}

			// Grouping above still happens without an original beam, but there are no member
			// plates to weld to, so nothing else is done.
			if (originalBeam == null)
			{
				return;
			}

			// Candidate plates come from the original beam's member, read once before all loops.
			var previousPlates = originalBeam.GetMember().Plates.ToArray();


            for (int originalWeldableObjectIndex = 0; originalWeldableObjectIndex < originalWeldableObjects.Count; originalWeldableObjectIndex++)
            {
                // When both default welds are null, every weldable object is passed over without
                // work.
                if (defaultEndWeld != null || defaultSideWeld != null)
                {

                    var originalWeldableObject = originalWeldableObjects[originalWeldableObjectIndex];

					// CC blocks take the side weld settings and every other plate takes the end
					// weld settings; the chosen default may be null, since the guard above only
					// needs one of the two, and then the object is skipped.
					IWeldDataParam defaultWeld = originalWeldableObject.Plate.IsCcBlock() ? defaultSideWeld : defaultEndWeld;
					if (defaultWeld == null)
					{
						continue;
					}
                    // The default is copied into a new parameter object so that WeldType can be
                    // overridden per polyline without changing the default.
                    var weldData = new WeldDataParam();
                    weldData.r2 = defaultWeld.GetR2();
                    weldData.a = defaultWeld.GetA();
                    weldData.b = defaultWeld.GetB();
                    weldData.plus = defaultWeld.GetPlus();
                    weldData.minus = defaultWeld.GetMinus();
                    weldData.L = defaultWeld.GetL();
                    weldData.WeldType = defaultWeld.GetWeldType();

                    if (weldData != null && weldData.WeldType != WeldTypeCode.None)
                    {
                        // This list holds the first segment of each reference polyline welded for
                        // this object, so a segment reached from several end surfaces gets only
                        // one weld.
                        var processedSegments = new List<ISegment3D>();

						for (var endSurfaceId = 0; endSurfaceId < originalWeldableObject.GetWeldableEndSurfaces().Count; endSurfaceId++)
						{
							var endSurface = originalWeldableObject.GetWeldableEndSurfaces()[endSurfaceId];

							// Zero-length end surfaces have no direction to match plates against
							// and are skipped.
							if (endSurface.GetLength().IsZero(AbsPointPositionTolerance))
							{
								continue; // Line is too small, something is not right
							}

							var endSurfaceFirstSegment = endSurface.GetSegment(0);

							// Only plates whose main-plane normal lies within offset of this end
							// line's direction are considered.
							var endSurfaceLineDirection = endSurfaceFirstSegment.EndPoint.Subtract(endSurfaceFirstSegment.StartPoint).ToMediaVector();

							IPlate nearestPlate = null;

							Dictionary<IPlate, double> platesDistance = new Dictionary<IPlate, double>();

							for (int plateId = 0; plateId < previousPlates.Length; plateId++)
							{
								var plate = previousPlates[plateId];

								if (!Vector3D.AngleBetween(plate.GetMainPlane().NormalVector, endSurfaceLineDirection).IsZero(offset))
								{
									continue;
								}

								// This is the signed distance of the end line's start from the
								// plate's main (mid) plane.
								double distance = GeomOperation.GetDistance(plate.GetMainPlane(), endSurfaceFirstSegment.StartPoint);

								// The first match case is an end that sits endSpacing off the
								// plate face. For example, thickness 20 and endSpacing 2 match at
								// a distance of ±12. The second case is an end lying in the
								// mid-plane and inside the plate outline.
								if (Math.Abs(distance).IsEqual(plate.Thickness / 2.0 + endSpacing, AbsPointPositionTolerance))
								{
									nearestPlate = plate;
									platesDistance.Add(plate, distance);
								}
								else if (distance.IsZero(offset))
								{
									if (CollisionDetection.PointIsOnPolyline(plate.Region.Outline,
										    endSurfaceFirstSegment.StartPoint,
										    0.0001,
										    0.0001, false) ==
									    IntersectionResults.Inside)
									{
										nearestPlate = plate;
										platesDistance.Add(plate, distance);
									}
								}
							}

							// When several plates matched, exact distance equality with endSpacing
							// is tried first, with no tolerance. With no exact hit, the first
							// dictionary key is taken. Otherwise the first exact match whose
							// outline edge holds the end surface's midpoint is used, and if none
							// does, the first exact match.
							if (platesDistance.Count >
							    1) // platesDistance was expanded probably on tolerance so try to find another plate with match criterias
							{
								KeyValuePair<IPlate, double>[] platesInReal = platesDistance
									.Where(x => x.Value.CompareTo(endSpacing) == 0).ToArray();

								if (platesInReal.Length > 1)
								{
									platesInReal =
										platesDistance.Where(x => Math.Abs(x.Value).CompareTo(endSpacing) == 0).ToArray();
								}

								if (platesInReal.Length == 0)
								{
									nearestPlate = platesDistance.Keys.FirstOrDefault();
								}
								else
								{
									bool belongsPointExists = false;

									foreach (var plateKeyValue in platesInReal)
									{
										var item = plateKeyValue;

										IPoint3D p1 = endSurface.GetPointOnPolyLine(0.5);

										if (CollisionDetection.PointIsOnPolyline(item.Key.Region.Outline, p1,
											    0.0001,
											    0.0001, false) ==
										    IntersectionResults.OnEdge)
										{
											nearestPlate = item.Key;
											belongsPointExists = true;
											break;
										}
									}

									if (!belongsPointExists)
									{
										nearestPlate = platesInReal[0].Key;
									}
								}
							}

							if (nearestPlate != null)
							{

								// isSolid decides what happens further down when the clipped end
								// line misses the plate region.
								bool isSolid = originalBeam?.IsSolid() ?? false;
								var nearestPlateArea = PlateTools.GetRegion2D(nearestPlate);

								var beamPolylines = GetIntersectingPolyLines(endSurface, originalWeldableObject.Plate.Region, nearestPlate);

								for (int beamPolylineId = 0; beamPolylineId < beamPolylines.Count; beamPolylineId++)
								{
									var beamPolyline = beamPolylines[beamPolylineId];

									if (processedSegments.Contains(beamPolyline.Segments[0], SegmentComparer.Instance))
									{
										continue;
									}

									// A zero distance means the end lies in the plate's mid-plane,
									// which forces WeldType4Regular. The else branch restores the
									// default type because weldData is shared across iterations
									// and may still hold the override.
									double plateDistance = GeomOperation.GetDistance(nearestPlate.GetMainPlane(), endSurfaceFirstSegment.StartPoint);

									if (plateDistance.IsZero(offset))
									{
										weldData.WeldType = WeldTypeCode.WeldType4Regular;
									}
									else
									{
										weldData.WeldType = defaultWeld.GetWeldType();
									}

									// The weld line copies the reference polyline and is moved
									// along the unit normal by minus the signed distance, so it
									// lies in the plate's main plane. For example, a distance of
									// 12 moves it 12 back onto the plane.
									PolyLine3D weldPolyline = new PolyLine3D(beamPolyline);

									Vector3D shift = nearestPlate.GetMainPlane().NormalVector;
									shift.Normalize();
									shift = Vector3D.Multiply(shift, -plateDistance);
									GeomOperation.Move(weldPolyline, shift);

									// The end line's endpoints are taken into plate coordinates
									// with Z dropped, forming a two-point path that is clipped by
									// the plate region.
									var bottomWorkFacePoint = nearestPlate.LCS.TransformToLCS(endSurfaceFirstSegment.StartPoint);
									var topWorkFacePoint = nearestPlate.LCS.TransformToLCS(endSurfaceFirstSegment.EndPoint);

									var workingPolygon =
										new Polygon2D(new[] {
											new System.Windows.Point(bottomWorkFacePoint.X, bottomWorkFacePoint.Y),
											new System.Windows.Point(topWorkFacePoint.X, topWorkFacePoint.Y) });

									connectionPolygons.Clear();

									connectionPolygons.AddPath(workingPolygon, PolyType.ptSubject);
									connectionPolygons.AddPath(nearestPlateArea, PolyType.ptClip);


									// An empty result means the end line does not overlap the
									// plate region in its plane.
									IPolygon2D[] polygonsConvex =
										connectionPolygons.Intersection().ToArray();

									IPolygon2D polygonCh = null;

									bool createWeld = false;
									bool weldLineReplaced = false;

									// With no overlap, a weld is kept only in two cases. In the
									// first, the end line meets the plane normal to the beam
									// segment exactly at that segment's start, which is allowed
									// for non-solid beams only. In the second, a solid beam gets a
									// weld line replaced by a plate section.
									if (polygonsConvex.Length == 0)
									{
										var beamSegment = beamPolyline.Segments[0];

										Plane3D plane = new Plane3D();
										plane.PointOnPlane = beamSegment.StartPoint.ToMediaPoint();
										plane.NormalVector = beamSegment.GetDirection();

										StraightLine line1 = new StraightLine()
										{
											Point = endSurfaceFirstSegment.StartPoint.ToMediaPoint(),
											Direction = endSurfaceFirstSegment.GetDirection()
										};

										var refPoint = plane.GetIntersection(ref line1);

										if (GeomOperation.Distance(plane.PointOnPlane.ToIPoint3D(), refPoint.ToIPoint3D()).IsZero(1e-09) &&
										    !isSolid)
										{
											createWeld = true;
										}
										else
										{
											if (!isSolid)
											{
												continue;
											}

											// For solid beams, the plate outline is cut by the
											// plane through the beam segment and the weld start.
											// The resulting section is trimmed by planes normal to
											// the beam at both segment ends.
											Plane3D cutPlane = GeomOperation.CreatePlane(
												beamSegment.StartPoint.ToMediaPoint(),
												beamSegment.EndPoint.ToMediaPoint(),
												weldPolyline.Segments[0].StartPoint.ToMediaPoint());

											var plateSection = GeomOperation.CreateSegment(
												GeomOperation.IntersectWithPlane(nearestPlate.Region.Outline.Segments, cutPlane, 1e-06),
												cutPlane) as ILineSegment3D;

											// An end lying in the mid-plane, or a cut that yields
											// no line segment, gives no weld here.
											if (plateDistance.IsZero(offset) || plateSection == null)
											{
												continue;
											}

											Vector3D beamDirection = Point3D.Subtract(beamSegment.EndPoint.ToMediaPoint(), beamSegment.StartPoint.ToMediaPoint());

											Plane3D startPlane = new Plane3D();
											startPlane.PointOnPlane = beamSegment.StartPoint.ToMediaPoint();
											startPlane.NormalVector = beamDirection;

											Plane3D endPlane = new Plane3D();
											endPlane.PointOnPlane = beamSegment.EndPoint.ToMediaPoint();
											endPlane.NormalVector = beamDirection;

											Point3D sectionStart = GeomOperation.GetIntersection(startPlane, plateSection);
											Point3D sectionEnd = GeomOperation.GetIntersection(endPlane, plateSection);

											LineSegment3D sectionSegment = new LineSegment3D();
											sectionSegment.StartPoint = sectionStart.ToIPoint3D();
											sectionSegment.EndPoint = sectionEnd.ToIPoint3D();

											weldPolyline = new PolyLine3D(new ISegment3D[] { sectionSegment });
											createWeld = true;
											weldLineReplaced = true;
										}
									}
									else
									{
										// The first clipped polygon with non-zero area triggers
										// the weld, and polygonCh keeps that polygon for
										// rebuilding the weld line.
										for (int polygonId = 0; polygonId < polygonsConvex.Length; polygonId++)
										{
											polygonCh = polygonsConvex[polygonId];

											if (!polygonCh.Area.IsZero(1e-06))
											{
												createWeld = true;
												break;
											}
										}
									}

									if (createWeld)
									{
										// The clipped polygon is taken back to 3D as the new weld
										// line. It is reversed when its first segment points the
										// same way as the moved weld line.
										if (polygonCh != null && !weldLineReplaced)
										{
											IPolyLine3D polyLine3D = GeometryTools.ConvertToPolyLine3D(polygonCh, nearestPlate.LCS);

											var weldPolyLineDir = weldPolyline.Segments[0].GetDirection();

											var polyLineDir = polyLine3D.Segments[0].GetDirection();

											if (Vector3D.AngleBetween(weldPolyLineDir, polyLineDir).IsEqual(0d, 1e-10))
											{
												polyLine3D = polyLine3D.Reverse();
											}

											weldPolyline = polyLine3D as PolyLine3D;

											// The reference line is trimmed to the clipped weld:
											// planes normal to the weld segment at both of its
											// ends cut the infinite line through the reference
											// segment.
											var referenceLine = new StraightLine(beamPolyline.Segments[0].StartPoint, beamPolyline.Segments[0].EndPoint);

											var weldSegment = weldPolyline.Segments[0];
											var weldSegmentDir = weldSegment.GetDirection();

											Point3D startPoint = new Plane3D(weldSegment.StartPoint.ToMediaPoint(), weldSegmentDir).GetIntersection(ref referenceLine);
											Point3D endPoint = new Plane3D(weldSegment.EndPoint.ToMediaPoint(), weldSegmentDir).GetIntersection(ref referenceLine);

											var beamLine = new LineSegment3D(startPoint.ToIPoint3D(), endPoint.ToIPoint3D());

											beamPolyline = new PolyLine3D(new ISegment3D[] { beamLine });
										}

										// A weld is skipped if one already in the model has this
										// polyline as its reference line.
										if (model.GetWeldCollection().Welds.FirstOrDefault(x => x.Geometry != null && x.Geometry.ReferenceLine == beamPolyline) == null)
										{
											var newWeld = model.WeldFactory.CreateWeld(context, nearestPlate, originalWeldableObject.Plate, weldData);

											var weldGeometry = new WeldGeometry();
											newWeld.Geometry = weldGeometry;
											weldGeometry.ReferenceLine = beamPolyline;
											weldGeometry.WeldLine = weldPolyline;

											if (newWeld.WeldType == WeldTypeCode.WeldType4Regular)
											{
												// Only type-4 welds are checked for the additional
												// weld line placement.
												if (IsAdditionalWeldLine(nearestPlate, weldPolyline, originalWeldableObject.Plate, beamPolyline))
												{
													newWeld.SetWeldLineType(WeldLinePlacemet.AdditionalWeldLine); // Additional weld line
												}
											}

											// The segment is recorded only after a weld is
											// created, and the weld is tied to the connected beam,
											// not the original one.
											processedSegments.Add(beamPolyline.Segments[0]);
											newWeld.SetConnectedBeam(beam);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
