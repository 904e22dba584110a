/*
 * Cuts a plate by the contours of a connected beam. It intersects the plate region, in the plate's
 * local 2D plane, with the contours using Clipper, then chooses which resulting piece stays as the
 * plate. When the cut splits the plate and the member is solid or the method is SurfaceAll, the
 * other pieces become new plates. These copy the cut plate's properties and welds, unless a piece
 * already lies inside a coplanar plate of the member. TrimRegionAlongLines merges an opening that
 * touches one outline segment into the outline; its helpers treat each segment's end point as a
 * polyline vertex. The boundary the kept region shares with the contours goes back, in global
 * coordinates, as the cut segment. A further helper builds cutting strips where another plate's
 * grown faces cross a plate's plane, and RoundPoint rounds point coordinates.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Holds no state: every method works only on its arguments and the objects they reference, and
    /// several of them change those objects in place.
    /// </summary>
    public static class CutExtensions
    {
        /// <summary>
        /// Distance under which a plane-intersection line counts as lying on the plate outline in
        /// SolutionsOfPlaneAndPlates; each face line is tested on its own.
        /// </summary>
        private const double LineDistanceTolerance = 3e-06;

        /// <summary>
        /// Cuts the plate region by the contours of the connected beam
        /// </summary>
        /// <param name="controller">ClipperController</param>
        /// <param name="beam">connected beam which cuts the plate</param>
        /// <param name="nvol">member the plate belongs to</param>
        /// <param name="plate">plate to cut</param>
        /// <param name="region">region of the plate in its plane</param>
        /// <param name="holes">contours of the beam</param>
        /// <param name="cutMethod">cut method - contour/surfaces</param>
        /// <param name="cutSegment">cut edges of the plate</param>
        /// <param name="newPlates">pairs of the new plate and the plate it was created from</param>
        /// <param name="additionalCut">flag specifies that current contour is additional cut</param>
        /// <param name="tolerance">tolerance for joining the openings with the outline</param>
        /// <param name="plateSide">side of the plate</param>
        /// <returns>0 - nothing to cut, -1 - cutting failed, 1 - plate has been cut, 2 - plate kept in substructure</returns>
        internal static int CutPlateWithBeams(ClipperController controller,
                                    IConnectedBeam beam,
                                    IConnectedBeam nvol,
                                    IPlate plate,
                                    IRegion2D region,
                                    IList<IPolygon2D> holes,
                                    CutMethod cutMethod,
                                    out CutSegment cutSegment,
                                    ref List<(IPlate, IPlate)> newPlates,
                                    bool additionalCut = false,
                                    double tolerance = 0.005,
                                    PlateSideCode plateSide = PlateSideCode.Default)
        {
            // Clear drops anything left from earlier use of the controller; the plate region is
            // the subject and the beam contours are the clip, so the intersection gives the pieces
            // of the plate region inside the contours.
            controller.Clear();
            controller.AddRegion(region, PolyType.ptSubject);
            controller.AddPolygons(holes, PolyType.ptClip);

            //if there is no intersection - nothing to do
            if (!controller.Intersection().Any())
            {
                cutSegment = null;
                return 0;
            }

            // The intersection is computed again and materialised so its pieces can be indexed and
            // edited; an empty array here is reported as failure (-1), not as nothing to cut.
            IRegion2D[] noStdBeamCut = controller.Intersection().ToArray();
            if (noStdBeamCut.Length == 0)
            {
                cutSegment = null;
                return -1;
            }

            // Removes consecutive outline points closer than 1e-6 in place, so the segment counts,
            // lengths and areas used below are not skewed by degenerate segments.
            noStdBeamCut.ForEach(x => x.Outline.RemoveDuplicatePoints(1e-6));

            // With one piece, or with a solid member, the first piece becomes the plate region;
            // for a solid member with several pieces the remaining ones are handled further down
            // as new plates.
            if (noStdBeamCut.Length == 1 || (nvol != null && nvol.BeamType == BeamType.Solid))
            {
                if (noStdBeamCut[0].Outline.Segments.Count == 0)
                {
                    cutSegment = null;
                    return -1;
                }

                // Checks that the chosen piece overlaps the original plate region at all; an empty
                // overlap means there is nothing to cut (0).
                controller.Clear();
                controller.AddRegion(region, PolyType.ptSubject);
                controller.AddRegion(noStdBeamCut[0], PolyType.ptClip);
                if (controller.Intersection().ToArray().Length == 0)
                {
                    cutSegment = null;
                    return 0;
                }

                //cutting works - let's do it
                region = noStdBeamCut[0];
            }
            else if (beam != null)
            {
                // With several pieces and a beam, the beam axis is taken into the plate's local
                // system and flattened to 2D. The piece kept is the one whose lowest end-point
                // projection along the axis is smallest; for example, minima of 5 and -2 keep the
                // second piece. A minimum of zero stops the search.
                StraightLine beamAxis = beam.GetStraightLine();
                WM.Point3D point = plate.LCS.TransformToLCS(beamAxis.Point);
                var origin = new Point(point.X, point.Y);
                WM.Vector3D direction3D = plate.LCS.TransformToLCS(beamAxis.Direction);
                var direction = new Vector(direction3D.X, direction3D.Y);
                // After normalising, each dot product below is a signed distance measured along
                // the in-plane axis direction.
                direction.Normalize();
                var distanceOnLine = double.PositiveInfinity;
                foreach (IRegion2D region2 in noStdBeamCut)
                {
                    // Pieces with a zero-length outline are skipped; if every piece is skipped,
                    // region stays the original plate region.
                    if (!region2.Outline.Length.IsZero(1e-7))
                    {
                        double sideDotDirection = region2.Outline.Segments.Min(s => direction * (s.EndPoint - origin));

                        if (distanceOnLine > sideDotDirection)
                        {
                            distanceOnLine = sideDotDirection;
                            region = region2;
                            if (distanceOnLine.IsZero(1e-9))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a beam the pieces are ranked by the area of their outline polygon: the
                // lower side keeps the smallest piece, any other side the largest.
                var areaToRegions = noStdBeamCut.Select(x => (clipRegion: x, area: x.Outline.ToPolygon(2).Area()));
                if (plateSide == PlateSideCode.LowerSide)
                {
                    region = areaToRegions.MinByOrDefault(x => x.area).clipRegion;
                }
                else
                {
                    region = areaToRegions.MaxByOrDefault(x => x.area).clipRegion;
                }
            }

            // Merges openings that touch one outline segment into the outline and closes it before
            // the region is lifted to 3D.
            region = TrimRegionAlongLines(region, tolerance);

            // Places the 2D region in the plate plane and transforms it to global coordinates;
            // plate.Region takes it only after the checks below pass.
            IRegion3D region3D = new Region3D(region);
            plate.LCS.TransformToGCS(region3D);

            bool coversOpening = false;
            // The clone keeps the uncut region, which restores the plate when 2 is returned, feeds
            // the coverage test of extra pieces and becomes the new plates' OriginalRegion.
            IPlate originalPlate = plate.Clone();
            List<ISegment3D> plateSegments = plate?.Region.Outline.Segments.ToList();

            // The chamfer is constrained when any edge the beam supports is one of the plate's
            // current outline segments. Such a cut needs no weld, and neither does an additional
            // cut.
            var isConstraintChamfer = beam?.SupportedEdges?.Any(e => plateSegments.Contains(e.LineSegment)) == true;

            bool needWeld = !isConstraintChamfer && !additionalCut;
            if (!additionalCut)
            {
                // In this block additionalCut is false, so needWeld is false only for a
                // constrained chamfer. A single piece on a constrained chamfer that fails the
                // coverage test is therefore refused. The exception's reason depends on whether
                // the beam cuts with all surfaces.
                coversOpening = PlateOpeningCommand.IsPlateCoverHoleMoreThan25PercentArea(beam, plate.Region, region3D, 1e-5);
                if (noStdBeamCut.Length == 1 && !(coversOpening | needWeld))
                {
                    if (beam.IsSurfaceAll)
                    {
                        throw new MemberCutException(MemberCutException.Reason.TooSmallDistanceBetweenPlateAndBeamForOpeningCreation);
                    }
                    throw new MemberCutException(MemberCutException.Reason.TooSmallDistanceBetweenPlateAndBeamForCutting);
                }
            }
            // From here on the plate holds the cut region; only the return 2 path puts the uncut
            // region back.
            plate.Region = region3D;

            // Sets the out parameter early; it is replaced by the filled segment at the end or by
            // null when the plate is kept unchanged.
            cutSegment = new CutSegment();

            // && binds tighter than ||, so this reads as (solid member) or (SurfaceAll cut
            // method).
            bool needPlateBents = nvol != null && nvol.BeamType == BeamType.Solid || cutMethod == CutMethod.SurfaceAll;

            if (beam != null && noStdBeamCut.Length > 1 && needPlateBents)
            {
                // Do not even try to cut the plates
                if (beam is MemberInSubstructure && cutMethod == CutMethod.SurfaceAll)
                {
                    // A substructure member cut with all surfaces restores the uncut region and
                    // returns 2, with no new plates and no cut segment.
                    plate.Region = originalPlate.Region;
                    cutSegment = null;
                    return 2;
                }

                // Each entry holds the piece's index among the remaining pieces, its global 3D
                // region and whether it must be welded.
                List<Tuple<int, IRegion3D, bool>> regionOrderedList = new List<Tuple<int, IRegion3D, bool>>();
                List<IRegion2D> regionsIn2D = noStdBeamCut.ToList();

                // The piece already kept as the plate region is found by geometric equality within
                // 1e-6 and removed, so only the other pieces can become new plates; if Find
                // matches nothing, Remove changes nothing.
                var selectedRegion = regionsIn2D.Find(x => region.IsEqual(x, 1e-6));
                regionsIn2D.Remove(selectedRegion);

                for (int i = 0; i < regionsIn2D.Count; i++)
                {
                    var clippedRegion = regionsIn2D[i];
                    var currentPolygonArea = Math.Abs(clippedRegion.Outline.ToPolygon(2).Area());

                    // Leftover pieces with a zero-length outline or a near-zero absolute area are
                    // dropped; the rest are trimmed like the main region and moved to global
                    // coordinates.
                    if (!clippedRegion.Outline.Length.IsZero(1e-6))
                    {
                        if (!currentPolygonArea.IsZero(1e-9))
                        {
                            clippedRegion = TrimRegionAlongLines(clippedRegion, tolerance);
                            var clippedRegion3D = new Region3D(clippedRegion);
                            plate.LCS.TransformToGCS(clippedRegion3D);

                            // A piece needs a weld if it passes the coverage test against the
                            // uncut region, if this is a primary cut by a beam cutting with all
                            // surfaces, or if the main piece already passed the test.
                            var mustBeWeldAdditionalCut = (PlateOpeningCommand.IsPlateCoverHoleMoreThan25PercentArea(beam, originalPlate?.Region, clippedRegion3D, 1e-5)
                                || !additionalCut && beam.IsSurfaceAll) | coversOpening;
                            var regionOrderedListCacheValue = new Tuple<int, IRegion3D, bool>(i, clippedRegion3D, mustBeWeldAdditionalCut);

                            regionOrderedList.Add(regionOrderedListCacheValue);
                        }
                    }
                }

                bool createPlates;
                // New plates are always made for an additional cut, when a weld is needed, or when
                // the beam has no supported edges. Otherwise at least one piece must need a weld,
                // or the cut is refused below.
                if (!(additionalCut | needWeld) && beam.SupportedEdges != null)
                {
                    createPlates = regionOrderedList.Any(x => x.Item3);
                }
                else
                {
                    createPlates = true;
                }

                if (createPlates)
                {
                    foreach (var orderedRegion in regionOrderedList)
                    {
                        IRegion3D newRegion = orderedRegion.Item2;
                        // A piece that already lies inside a coplanar plate of the member is not
                        // duplicated as a new plate.
                        if (!RegionIsInsideNvolPlate(newRegion, nvol))
                        {
                            IPlate newPlate2;
                            // For a stub, the new plate is added through the stub's connection
                            // with the next free index: one above the highest plate index of the
                            // beam part, so indexes 1, 2 and 4 give 5.
                            if (beam != null && (beam.BeamType & BeamType.Stub) != 0)
                            {
                                var stub = beam as BeamSegmentStub;
                                IPlate lastPlate = beam.Part.Plates.MaxByOrDefault(x => x.Index);
                                newPlate2 = stub.Connection.AddPlate(plate, stub, lastPlate.Index + 1);
                            }
                            else
                            {
                                newPlate2 = beam.Connection.AddPlate(beam);
                            }

                            // The new plate copies owner, material, part type, thickness, name and
                            // local system from the cut plate, with SubIndex one higher. It keeps
                            // the uncut region as OriginalRegion and takes the leftover piece as
                            // its region. Validate and the geometry update run only after all of
                            // these are set.
                            plate.Owner.AddPlate(newPlate2);
                            newPlate2.Owner = plate.Owner;
                            newPlate2.Material = plate.Material;
                            newPlate2.PartType = plate.PartType;
                            newPlate2.SubIndex = plate.SubIndex + 1;
                            newPlate2.Thickness = plate.Thickness;
                            newPlate2.Name = plate.Name;
                            newPlate2.LCS = plate.LCS;
                            newPlate2.OriginalRegion = originalPlate?.Region;
                            newPlate2.Region = newRegion;
                            newPlate2.Validate();
                            PlateExtensions.UpdatePlateGeometry(newPlate2);

                            // create a weld for the new plate using the welds of the original plate
                            if (plate.Assembly is IConnectedBeam ownerBeam)
                            {
                                // Each weld of the owner's model that includes the cut plate is
                                // repeated for the new plate, which takes the cut plate's place as
                                // first or second connected part. The start and end geometry are
                                // cloned and the weld structure is copied.
                                var weldsOfOwner = ownerBeam.Model.Welds;
                                var platesFiltered = weldsOfOwner?.Where(w => w.Items.Contains(plate)).ToList();
                                for (int i = 0; i < platesFiltered?.Count; i++)
                                {
                                    IWeld weldOfNVOL = platesFiltered[i];
                                    IPlate plateB = (IPlate)weldOfNVOL.ConnectedParts[1];
                                    IPlate plateA = (IPlate)weldOfNVOL.ConnectedParts[0];

                                    IWeld newWeld = plate == plateB ? ownerBeam.Connection.AddWeld(plateA, newPlate2) : ownerBeam.Connection.AddWeld(newPlate2, plateB);

                                    var weldGeo = new WeldGeometry();
                                    weldGeo.Start = weldOfNVOL.Geometry.Start.Clone();
                                    weldGeo.End = weldOfNVOL.Geometry.End.Clone();

                                    newWeld.Geometry = weldGeo;
                                    newWeld.Structure = weldOfNVOL.Structure;
                                }
                            }

                            // Each new plate is paired with the plate it was split from and
                            // appended to the caller's list.
                            newPlates.Add((newPlate2, plate));
                        }
                    }
                }
                else
                {
                    // No leftover piece needs a weld, so the cut is refused with the same reasons
                    // as in the single-piece case.
                    if (beam.IsSurfaceAll)
                    {
                        throw new MemberCutException(MemberCutException.Reason.TooSmallDistanceBetweenPlateAndBeamForOpeningCreation);
                    }
                    throw new MemberCutException(MemberCutException.Reason.TooSmallDistanceBetweenPlateAndBeamForCutting);
                }
            }

            if (noStdBeamCut.Length != 0 && beam != null)
            {
                // The beam's plates are renumbered after the cut, whether or not new plates were
                // added.
                ConnectedBeamTools.NumberPlatesByType(beam);
            }

            // For each beam contour, the parts it shares with the kept outline are collected,
            // using tolerances 1e-6 and 2e-5. If there are none, the parts it shares with the
            // region's openings are taken instead. These shared polylines are the cut edges
            // returned in the cut segment.
            List<IPolyLine2D> posibilitiesOfOuterBoundary = new List<IPolyLine2D>();
            foreach (IPolygon2D pol in holes)
            {
                IPolyLine2D holeContour = new PolyLine2D(pol);
                IList<IPolyLine2D> intersectionOfOuterBoundaryAndHoles = region.Outline.GetCommonParts(holeContour, 1e-6, 2e-5);
                if (intersectionOfOuterBoundaryAndHoles.Count == 0)
                {
                    foreach (IPolyLine2D pl in region.Openings)
                    {
                        intersectionOfOuterBoundaryAndHoles = pl.GetCommonParts(holeContour, 1e-6, 1e-6);
                        posibilitiesOfOuterBoundary.AddRange(intersectionOfOuterBoundaryAndHoles);
                    }
                }
                else
                {
                    posibilitiesOfOuterBoundary.AddRange(intersectionOfOuterBoundaryAndHoles);
                }
            }

            // Each cut edge is lifted into the plate's local plane and transformed to global
            // coordinates, so it matches plate.Region.
            var listOfPoly = posibilitiesOfOuterBoundary.Select(polyLine =>
            {
                var polyLine3D = GeomOperation.ConvertTo3D(polyLine);
                plate.LCS.TransformToGCS(polyLine3D);
                return polyLine3D;
            }).ToList();

            cutSegment = new CutSegment
            {
                Plate = plate,
                PolyLines = listOfPoly
            };
            return 1;
        }

        /// <summary>
        /// Determines whether the region lies inside one of the plates of the member
        /// </summary>
        /// <param name="regionToSet">region to check</param>
        /// <param name="nvol">member whose plates are checked</param>
        /// <returns></returns>
        public static bool RegionIsInsideNvolPlate(IRegion3D regionToSet, IConnectedBeam nvol)
        {
            // Returns true when every end point of the region's outline lies inside some plate
            // that is coplanar with it. Coplanar means normals parallel within 1e-10 and a
            // distance of at most 1e-6.
            if (nvol == null)
            {
                return false;
            }

            var plates = nvol.Part.Plates;

            IPolyLine3D polyLine3DToCheck = regionToSet.Outline;

            IList<IPoint3D> pointsOfRegionToCompare = new List<IPoint3D>(polyLine3DToCheck.Count + 1);
            // The outline is flattened into a point list; the first three points define the
            // region's plane, so fewer than three points give false.
            GeomOperation.ConvertPolylineToPointList(polyLine3DToCheck, (List<IPoint3D>)pointsOfRegionToCompare, true, 15);

            if (pointsOfRegionToCompare.Count >= 3)
            {
                IList<WM.Point3D> points3D = pointsOfRegionToCompare.Select(p => p.ToPoint3D()).ToList();
                Plane3D plane3D = new Plane3D(points3D[0], points3D[1], points3D[2]);
                var platesToMove = new List<IPlate>();
                foreach (var iPlate in plates)
                {
                    // The absolute value makes the test ignore which way each normal faces; the
                    // distance is measured from a point on the other plate's plane.
                    var angle = Math.Abs(WM.Vector3D.DotProduct(plane3D.Normal, iPlate.Plane.Normal));
                    var distance = Math.Abs(plane3D.GetDistance(iPlate.Plane.PointOnPlane.ToIPoint3D()));
                    if (angle.IsEqual(1, 1e-10) && distance.IsZero(1e-6))
                    {
                        platesToMove.Add(iPlate);
                    }
                }

                // An outline with no segments leaves plateMatchPolyline false, so no plate accepts
                // it.
                foreach (var platteToMove in platesToMove)
                {
                    bool plateMatchPolyline = false;
                    foreach (var segment in polyLine3DToCheck.Segments)
                    {
                        var p1 = segment.StartPoint;
                        var p2 = segment.EndPoint;

                        var intersect1 = platteToMove.Region.PointInRegion(p1, 1e-6);
                        var intersect2 = platteToMove.Region.PointInRegion(p2, 1e-6);

                        // A single segment end on the edge or outside rules out that plate. A
                        // plate is accepted only when every end falls strictly inside it.
                        if (intersect1 != IntersectionResults.Inside || intersect2 != IntersectionResults.Inside)
                        {
                            plateMatchPolyline = false;
                            break;
                        }
                        else
                        {
                            plateMatchPolyline = true;
                        }
                    }
                    if (plateMatchPolyline)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Joins the openings which touch one segment of the outline with the outline and closes the outline
        /// </summary>
        /// <param name="region">Region to trim.</param>
        /// <param name="tolerance">Tolerance.</param>
        /// <returns>Trimmed region.</returns>
        internal static IRegion2D TrimRegionAlongLines(IRegion2D region, double tolerance)
        {
            // result and region refer to the same object, so changes made through region below
            // also appear in result; the region passed in is modified in place.
            IRegion2D result = region;

            if (region.Openings.Count > 0)
            {
                // go through holes from the last to the first -> deleting won't affect the loop
                for (int i = region.Openings.Count - 1; i >= 0; i--)
                {
                    IPolyLine2D pl = region.Openings[i];

                    // For each opening vertex (segment end point), records the index of the
                    // outline segment it lies on within tolerance.
                    var onHolesSide = new List<IndexPair>(pl.Segments.Count);

                    for (int j = 0; j < pl.Segments.Count; j++)
                    {
                        var sol = FindIntersectingSegment(pl.Segments[j].EndPoint, region.Outline, tolerance);
                        if (sol >= 0)
                        {
                            onHolesSide.Add(new IndexPair(sol, j));
                        }
                    }

                    // An opening is merged only when exactly two of its vertices lie on the same
                    // outline segment. The midpoint between them must also lie on the outline, and
                    // the gap between them must be longer than tolerance.
                    if (onHolesSide.Count == 2 && onHolesSide[0].SegmentIndex == onHolesSide[1].SegmentIndex)
                    {
                        Point firstVertex = GetVertex(onHolesSide[0].VertexIndex, pl);
                        Point secondVertex = GetVertex(onHolesSide[1].VertexIndex, pl);
                        Point center = (Point)(((Vector)secondVertex + (Vector)firstVertex) / 2);
                        Vector holeSide = secondVertex - firstVertex;

                        if (FindIntersectingSegment(center, region.Outline, tolerance) >= 0 && holeSide.Length > tolerance)
                        {
                            // Both vertices are projected along the normal of the opening side
                            // onto the line of the outline segment; the unit shifts point from
                            // each vertex toward its projection.
                            Vector normal = holeSide.Perpendicular();
                            int outlineSegmentIndex = onHolesSide[0].SegmentIndex;
                            // Outline segment k runs from the previous vertex (StartPoint when k
                            // is 0) to its own end point.
                            Point outlineStart = GetPreviousVertex(outlineSegmentIndex, region.Outline);
                            Vector outlineDirection = GetVertex(outlineSegmentIndex, region.Outline) - outlineStart;
                            Point firstOnOutline = firstVertex.IntersectLines(normal, outlineStart, outlineDirection);
                            Point secondOnOutline = secondVertex.IntersectLines(normal, outlineStart, outlineDirection);
                            Vector firstShift = firstOnOutline - firstVertex;
                            Vector secondShift = secondOnOutline - secondVertex;
                            firstShift.Normalize();
                            secondShift.Normalize();

                            // Inserting after the second vertex first keeps its index valid for
                            // SetVertex and for the following insert. A copy of the second vertex
                            // stays after it, the second vertex moves 2·tolerance along its shift,
                            // and a point 2·tolerance from the first vertex is inserted before it.
                            // With tolerance 0.005 each move is 0.01.
                            IList<ISegment2D> segments = pl.Segments;
                            segments.Insert(onHolesSide[1].VertexIndex + 1, new LineSegment2D(secondVertex));
                            Point secondMoved = secondVertex + secondShift * 2 * tolerance;
                            SetVertex(secondMoved, onHolesSide[1].VertexIndex, pl);
                            pl.Segments.Insert(onHolesSide[1].VertexIndex, new LineSegment2D(firstVertex + firstShift * 2 * tolerance));

                            // The outline is replaced by the first piece of its intersection with
                            // the reshaped opening, and that opening is dropped; an empty
                            // intersection leaves both unchanged.
                            var controller = new ClipperController(5, 1e8, false);
                            controller.AddPolyLine(region.Outline, PolyType.ptSubject);
                            controller.AddPolyLine(pl, PolyType.ptClip);
                            var intersection = controller.Intersection();

                            if (intersection.Any())
                            {
                                region.Outline = intersection.First().Outline;
                                region.Openings.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            // If the last segment ends within 1e-7 of the start, its end is set exactly onto the
            // start point; otherwise Close is called. An outline with no segments is left as it
            // is.
            if (!result.Outline.IsClosed)
            {
                if (result.Outline.Segments.Count > 0)
                {
                    var lastSegment = result.Outline.Segments[result.Outline.Segments.Count - 1];
                    if (result.Outline.StartPoint.IsEqual(lastSegment.EndPoint, 1e-7))
                    {
                        lastSegment.EndPoint = result.Outline.StartPoint;
                    }
                    else
                    {
                        result.Outline.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the index of the first segment whose line passes within tolerance of the point,
        /// where the perpendicular through the point gives Intersect or StartInStart, or -1 if none
        /// does. Each segment's start is StartPoint for the first and the previous end point after
        /// that.
        /// </summary>
        internal static int FindIntersectingSegment(Point point, IPolyLine2D polyLine, double tolerance)
        {
            Point start = polyLine.StartPoint;
            Point intersection = default(Point);
            int index = 0;
            while (index < polyLine.Segments.Count)
            {
                ISegment2D segment2D = polyLine.Segments[index];
                Vector vector = segment2D.EndPoint - start;
                if (start.GetDistanceToLine(vector, point).IsLesserOrEqual(tolerance, 1e-10))
                {
                    Vector normal = vector.Perpendicular();
                    IntersectionInfo info = start.GetIntersection(vector, point, normal, ref intersection, 1e-12);
                    if (info == IntersectionInfo.Intersect || info == IntersectionInfo.StartInStart)
                    {
                        return index;
                    }
                }
                start = segment2D.EndPoint;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Vertex k is the end point of segment k; for the last vertex StartPoint is set too, so
        /// the first and last points of a closed outline stay together.
        /// </summary>
        private static void SetVertex(Point point, int index, IPolyLine2D polyLine)
        {
            if (index + 1 == polyLine.Segments.Count)
            {
                polyLine.StartPoint = point;
            }
            polyLine.Segments[index].EndPoint = point;
        }

        /// <summary>
        /// Vertices are indexed by the segment that ends on them.
        /// </summary>
        private static Point GetVertex(int index, IPolyLine2D polyLine)
        {
            return polyLine.Segments[index].EndPoint;
        }

        /// <summary>
        /// The last index wraps to the end point of the first segment.
        /// </summary>
        private static Point GetNextVertex(int index, IPolyLine2D polyLine)
        {
            if (index + 1 == polyLine.Segments.Count)
            {
                return polyLine.Segments[0].EndPoint;
            }
            return polyLine.Segments[index + 1].EndPoint;
        }

        /// <summary>
        /// Index 0 gives StartPoint, where the first segment begins.
        /// </summary>
        private static Point GetPreviousVertex(int index, IPolyLine2D polyLine)
        {
            if (index == 0)
            {
                return polyLine.StartPoint;
            }
            return polyLine.Segments[index - 1].EndPoint;
        }

        /// <summary>
        /// Builds, in the plate's local 2D system, the plate region and clip polygons for the other
        /// plate, thickened by half its thickness plus offset on each side. Returns default, both
        /// items null, when the plate has no outline or nothing can be built.
        /// </summary>
        private static (IRegion2D, IList<IPolygon2D>) SolutionsOfPlaneAndPlates(IPlate plate, IPlate otherPlate, double offset, bool shiftLines)
        {
            IRegion3D plateRegion = plate.Region;
            if (!plateRegion.Outline.Segments.Any())
            {
                return default;
            }

            IRegion3D otherRegion = otherPlate.Region;
            IRegion2D region2D = plateRegion.ToRegion2D(plate.LCS);

            // Half the other plate's thickness plus the offset, along its normal, reaches each
            // face of the other plate grown by offset.
            WM.Vector3D shift = otherPlate.Plane.Normal * (otherPlate.Thickness * 0.5 + offset);

            // For parallel plates, the plate's first point must lie within half of both
            // thicknesses plus offset of the other plate's plane; thicknesses 10 and 20 with
            // offset 0 allow up to 15. The other outline, grown by offset with mitred corners when
            // offset is non-zero, is then the single clip polygon.
            if (PlateExtensions.AreParallel(plate, otherPlate, 1.7453292519057202e-05))
            {
                IPoint3D firstPoint = plate.Region.Outline.Segments[0].StartPoint;

                if (Math.Abs(otherPlate.Plane.GetDistance(firstPoint)).IsLesserOrEqual((plate.Thickness + otherPlate.Thickness) * 0.5 + offset, 1e-10))
                {
                    IPolygon2D polygon = otherPlate.Region.Outline.ToPolygon2D(plate.LCS, 10);

                    if (!offset.IsZero(1e-9))
                    {
                        IPolyLine2D polyLine2D = new ClipperController(5, 1e8, false).Offset(polygon, offset, JoinType.jtMiter, EndType.etClosedPolygon, 0, 5).FirstOrDefault();

                        if (polyLine2D == null)
                        {
                            return default;
                        }

                        polygon = polyLine2D.ToPolygon(10);
                    }

                    return (region2D, new List<IPolygon2D> { polygon });
                }
            }

            // Plates that are not parallel, and parallel plates too far apart, reach this path:
            // the other outline, grown in its own plane when offset is non-zero, is copied onto
            // both shifted faces.
            Polygon3D polygon3D = null;
            if (!offset.IsZero(1e-9))
            {
                IPolygon2D polygon = otherPlate.Region.Outline.ToPolygon2D(otherPlate.LCS, 10);
                IPolyLine2D polyLine2D2 = new ClipperController(5, 1e8, false).Offset(polygon, offset, JoinType.jtMiter, EndType.etClosedPolygon, 0, 5).FirstOrDefault();
                if (polyLine2D2 == null)
                {
                    return default;
                }
                IPolyLine3D polyLine3D = GeomOperation.ConvertTo3D(polyLine2D2, otherPlate.LCS);

                polygon3D = polyLine3D.ToPolygon3D();
            }
            else
            {
                polygon3D = otherRegion.Outline.ToPolygon3D();
            }

            Polygon3D shiftedPolygon = new Polygon3D(polygon3D);
            Polygon3D shiftedPolygon2 = new Polygon3D(polygon3D);

            shiftedPolygon.Translate(shift);
            shiftedPolygon2.Translate(-shift);

            List<Line3D> linesFromPolygon = shiftedPolygon.Intersect(plate.Plane);
            List<Line3D> linesFromContour = shiftedPolygon2.Intersect(plate.Plane);
            // Both faces must cross the plate's plane, or there is nothing to cut.
            if (linesFromPolygon.Count == 0 || linesFromContour.Count == 0)
            {
                return default;
            }

            var polygons3D = new List<Polygon3D>(linesFromPolygon.Count);

            // The point-in-region test for the plate region is built only when a line is first
            // found on the outline.
            Lazy<PointInsideRegion2D> pathFilling = new Lazy<PointInsideRegion2D>(() => new PointInsideRegion2D(region2D));

            double distance = 0;
            double distance2 = 0;
            // Lines from the two faces are paired by index; surplus lines on either side are
            // ignored.
            for (var i = 0; i < Math.Min(linesFromPolygon.Count, linesFromContour.Count); i++)
            {
                Line3D line3D = linesFromPolygon[i];
                Line3D line3D2 = linesFromContour[i];

                StraightLine straightLine = line3D.ToStraightLine();
                StraightLine straightLine2 = line3D2.ToStraightLine();

                // distance and distance2 receive how far each line lies from the nearest outline
                // segment of the plate.
                plate.Region.Outline.Segments.GetClosestSegment(straightLine, ref distance, 1e-06);
                plate.Region.Outline.Segments.GetClosestSegment(straightLine2, ref distance2, 1e-06);

                var pointOrthogonalTestResult = false;
                // When the first face's line lies on the outline, shiftLines is set and either end
                // of the second line is inside the plate, the first line moves one more shift away
                // from the other plate. The block below does the same for the second line, moving
                // it the opposite way.
                if (distance.IsZero(LineDistanceTolerance))
                {
                    pointOrthogonalTestResult = true;

                    var pointInside = pathFilling.Value;

                    WM.Point3D p1 = plate.LCS.TransformToLCS(line3D2.P1);
                    WM.Point3D p2 = plate.LCS.TransformToLCS(line3D2.P2);
                    var pp21 = new Point(p1.X, p1.Y);
                    var pp21_ = new Point(p2.X, p2.Y);

                    var solution = pointInside.IsPointInside(ref pp21, 1e-12);
                    var solutiionCOunter = pointInside.IsPointInside(ref pp21_, 1e-12);

                    if ((solution || solutiionCOunter) & shiftLines)
                    {
                        line3D.P1 = line3D.P1 + shift;
                        line3D.P2 = line3D.P2 + shift;
                    }
                }

                var pointOrthogonalTestResult2 = false;
                if (distance2.IsZero(LineDistanceTolerance))
                {
                    pointOrthogonalTestResult2 = true;

                    var pointInside2 = pathFilling.Value;

                    WM.Point3D p1 = plate.LCS.TransformToLCS(line3D.P1);
                    WM.Point3D p2 = plate.LCS.TransformToLCS(line3D.P2);
                    var pp21 = new Point(p1.X, p1.Y);
                    var pp21_ = new Point(p2.X, p2.Y);

                    var solution = pointInside2.IsPointInside(ref pp21, 1e-12);
                    var solutiionCOunter = pointInside2.IsPointInside(ref pp21_, 1e-12);

                    if ((solution || solutiionCOunter) & shiftLines)
                    {
                        line3D2.P1 = line3D2.P1 - shift;
                        line3D2.P2 = line3D2.P2 - shift;
                    }
                }

                // A strip through both ends of the first line and then the second line in reverse,
                // closed by repeating the first point, is kept unless both lines lie on the
                // outline.
                if (!(pointOrthogonalTestResult2 & pointOrthogonalTestResult))
                {
                    var region3DPoints = new Polygon3D(4);
                    region3DPoints.Add(line3D.P1);
                    region3DPoints.Add(line3D.P2);
                    region3DPoints.Add(line3D2.P2);
                    region3DPoints.Add(line3D2.P1);
                    region3DPoints.Add(line3D.P1);

                    polygons3D.Add(region3DPoints);
                }
            }

            // If every pair was on the outline, no strip remains and default is returned.
            if (!polygons3D.Any())
            {
                return default;
            }

            // The strips are converted to 2D in the plate's local system so they match region2D.
            var polygons2D = new List<IPolygon2D>();
            foreach (var polygon in polygons3D)
            {
                polygons2D.Add(GeometryTools.ConvertToPolygon2D(polygon, plate.LCS));
            }

            return (region2D, polygons2D);
        }

        /// <summary>
        /// Rounds each coordinate with Mround2 using the tolerance and the upDown mode, then sets
        /// results within 1e-9 of zero to exactly 0, which also turns -0.0 into 0.
        /// </summary>
        public static WM.Point3D RoundPoint(this WM.Point3D pt, double tolerance = 1E-12, string upDown = "")
        {
            var x = pt.X;
            var y = pt.Y;
            var z = pt.Z;

            x = CI.Mathematics.Rounding.Mround2(x, tolerance, upDown);
            y = CI.Mathematics.Rounding.Mround2(y, tolerance, upDown);
            z = CI.Mathematics.Rounding.Mround2(z, tolerance, upDown);

            if (x.IsZero(1e-9))
            {
                x = 0;
            }
            if (y.IsZero(1e-9))
            {
                y = 0;
            }
            if (z.IsZero(1e-9))
            {
                z = 0;
            }

            return new WM.Point3D(x, y, z);
        }

        /// <summary>
        /// Pairs an outline segment index with the index of an opening vertex found on that
        /// segment.
        /// </summary>
        private struct IndexPair
        {
            public int SegmentIndex;
            public int VertexIndex;

            public IndexPair(int segmentIndex, int vertexIndex)
            {
                this.SegmentIndex = segmentIndex;
                this.VertexIndex = vertexIndex;
            }
        }
    }
}
