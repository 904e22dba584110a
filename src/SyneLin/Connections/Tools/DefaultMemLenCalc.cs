/*
 * Recomputes the lengths of short connected beams in a connection model and trims the plates,
 * welds and solid blocks attached to them. ModifyLengthOfBeams walks the per-beam data yielded by
 * GetBeamSegmentLenValues and derives a new segment length from the attached plates' trim values.
 * It clamps that length to the supporting continuous member and writes it back with
 * SetMemberLength. For each attached plate it then cuts the plate region with a plane across the
 * beam end, keeps the loop on the beam side, and shortens, removes or adds welds and supported
 * edges to match. Solid blocks on the beam are cut by planes at the contour ends, and the
 * plugin-managed state is saved for the affected automatic welds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using Plane = CI.GraphicModel.GraphicEntities.Plane;
using PrideZa.Diagnostics;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Tools
{
    public partial class DefaultMemLenCalc
    {
        /// <summary>
        /// Returns one (beam id, top flange width, segment length) entry per processed beam. Beams
        /// whose length may not be modified are reported with their unchanged values and left
        /// untouched. The method changes the connection model in place: member lengths, plate
        /// regions, welds, supported edges and solid block meshes.
        /// </summary>
        public static List<Tuple<int, double, double>> ModifyLengthOfBeams(IScriptExecutionContext context, IConnectionModel connectionModel)
        {
            // Shared by every FindAllClosedLoops call below and filled by reference; Item1 and
            // Item2 hold the loops on the two sides of the cutting plane.
            Tuple<List<Tuple<Region3D, List<LineSegment3D>>>, List<Tuple<Region3D, List<LineSegment3D>>>, List<Tuple<LineSegment3D, LineSegment3D, LineSegment3D>>> splitResult = null;
            IIdeaLogger log = Logger;
            log.LogInformation($"Script ModifyLengthOfBeams run on conn. {connectionModel?.Id}");
            // Sets capacity only; one entry is added for each item that GetBeamSegmentLenValues
            // yields.
            List<Tuple<int, double, double>> l_Result = new List<Tuple<int, double, double>>(connectionModel.ConnectedBeams.Count);

            // Each item carries the beam, its contour points, half width, top flange width and the
            // attached plates, each with two numbers.
            foreach (BeamSegmentLenghtData beam in new DefaultMemLenCalc().GetBeamSegmentLenValues(context, connectionModel))
            {
                if (!beam.ShortBeam.IsLengthModifiable)
                {
                    l_Result.Add(Tuple.Create(beam.ShortBeam.Id, beam.TopFlangeWidth, beam.SegmentLength));
                }
                else
                {
                    // Seeded with the current segment length and passed by reference to
                    // GetTrimValue; each plate's result replaces it before it is compared with the
                    // running maximum.
                    double trimValue = beam.SegmentLength;
                    var connectedParts = beam.ConnectedParts;
                    // Without connected plates the segment length keeps its computed value, and
                    // only the member-length clamp below applies.
                    bool connectedPlates = connectedParts != null && connectedParts.Count() > 0;
                    if (connectedPlates)
                    {
                        // Contour points are taken into the beam's local system. The origin is
                        // added to the box first, so the box always contains X = 0. Example:
                        // contour X values from 0.1 to 0.4 give a box from 0 to 0.4.
                        IMatrix44 matrix = GetTransformationMatrix(beam.ShortBeam);
                        BoundingBox3D boundingBox = new BoundingBox3D();
                        boundingBox.Inflate(new Point3D());
                        foreach (IPoint3D point in beam.ContourPoints)
                            boundingBox.Inflate(matrix.TransformToLCS(point));

                        double modifyValue = Math.Round(beam.HalfWidth, 3);
                        // Largest distance of the contour from the local origin along X, on either
                        // side. Example: a box from X = -0.35 to 0.2 gives capLength 0.35.
                        double capLength = Math.Max(Math.Abs(boundingBox.MinimumValue.X), Math.Abs(boundingBox.MaximumValue.X));
                        capLength = Math.Round(capLength, 3);

                        // Starting at zero makes the new length the largest positive trim among
                        // the plates, or zero if no trim exceeds zero.
                        double maxTrimValue = 0;
                        foreach (var plateItem in beam.ConnectedParts)
                        {
                            // For a top-edge beam, Item2 and Item3 are used as extents and the
                            // larger magnitude is taken; otherwise Item2 is used as an angle.
                            if (beam.ShortBeam.IsTopEdge)
                            {
                                double width = Math.Max(Math.Abs(plateItem.Item2), Math.Abs(plateItem.Item3));

                                trimValue = GetTrimValue(capLength, modifyValue, width, ref trimValue);
                                // For top-edge beams the trim from GetTrimValue is doubled before
                                // rounding. Example: 0.15 becomes 0.3.
                                trimValue = trimValue * 2.0;
                                trimValue = Math.Round(trimValue, 3);
                            }
                            else
                            {
                                double angle = Math.Abs(plateItem.Item2);
                                trimValue = GetTrimValue(capLength, modifyValue, angle, ref trimValue);
                                trimValue = Math.Round(trimValue, 3);
                            }

                            // Keeps the running maximum; a trim that beats it by less than 1e-10
                            // does not replace it.
                            if (MyUtils.IsAlmostGreatherThan(trimValue, maxTrimValue, 1e-10))
                                maxTrimValue = trimValue;
                        }

                        // Replaces the segment length outright, so the result can be shorter or
                        // longer than the value from GetBeamSegmentLenValues.
                        beam.SegmentLength = maxTrimValue;
                    }

                    // The clamp applies only to members inside a substructure whose supporting
                    // member is a continuous member. Other beams keep the trimmed length as is.
                    MemberInSubstructure member = beam.ShortBeam as MemberInSubstructure;
                    if (member != null)
                    {
                        IContMemberModel cont = member.Supporting as IContMemberModel;
                        if (cont != null)
                        {
                            double memberLength = CalculateMemberLength(member, cont);
                            // Example: a trimmed length of 0.6 against a member length of 0.45 is
                            // cut back to 0.45.
                            if (beam.SegmentLength > memberLength) beam.SegmentLength = memberLength;
                        }
                    }
                    // Applied before the result is recorded, so the returned tuple matches the
                    // length set on the model.
                    SetMemberLength(beam.ShortBeam, beam.SegmentLength);

                    l_Result.Add(Tuple.Create(beam.ShortBeam.Id, beam.TopFlangeWidth, beam.SegmentLength));

                    List<Tuple<IPlate, double, double>> plates = beam.ConnectedParts;
                    // The rest reshapes geometry attached to the beam to its new end. It runs only
                    // when ConnectedParts holds plates, so the solid blocks of a beam without
                    // plates are not cut.
                    if (plates != null && plates.Count != 0)
                    {
                        IConnectedBeam shortBeam = beam.ShortBeam;
                        StraightLine shortBeamLine = shortBeam.AxisLine;
                        // The cutting plane is normal to the beam axis; the axis direction is
                        // normalized before it serves as that normal.
                        var dir = shortBeamLine.Direction; dir.Normalize();
                        Matrix44 transMatrix = new Matrix44(shortBeam.CoordinateSystem);
                        transMatrix.Translate(shortBeam.Origin.ToVisualPoint3D());
                        // start -> start point of the first contour segment, end -> its end point
                        Media3D.Point3D start = shortBeam.Contour.GetSegment(0).StartPoint.ToVisualPoint3D();
                        Media3D.Point3D transformedStart = transMatrix.Transform(start);
                        // Height of the contour start in the transformed system. For a top-edge
                        // beam it is compared with each plate's Item3 to choose the contour end
                        // the plane passes through.
                        double startHeight = transformedStart.Z;
                        Media3D.Point3D end = shortBeam.Contour.GetSegment(0).EndPoint.ToVisualPoint3D();

                        foreach (Tuple<IPlate, double, double> plateItem in beam.ConnectedParts)
                        {
                            foreach (IConnectionPart item in connectionModel.GetConnectedParts(plateItem.Item1.Id))
                            {
                                double direction = 1d;
                                IPlate plate = item as IPlate;
                                if (plate != null)
                                {
                                    Plane3D modelPlane;
                                    // The value of direction records which side is kept. With +1,
                                    // points at negative signed distance are on the beam side; -1
                                    // flips that test for both the loops and the welds below.
                                    if (!shortBeam.IsTopEdge)
                                    {
                                        modelPlane = new Plane3D(end, dir);
                                    }
                                    else
                                    {
                                        modelPlane = new Plane3D(end, dir);
                                        // If the contour start lies above the plate's Item3, the
                                        // plane moves to the contour start and direction stays 1.
                                        // Otherwise the plane stays at the end and direction
                                        // becomes -1.
                                        if (MyUtils.IsAlmostGreatherThan(startHeight, plateItem.Item3, 1e-10))
                                        {
                                            modelPlane = new Plane3D(start, dir);
                                        }
                                        else
                                        {
                                            direction = -1d;
                                        }
                                    }

                                    // Wraps the plate's current geometry so it can be split and
                                    // then trimmed.
                                    Region3D plateRegion = new Region3D(plate.RegionGeometry);

                                    // When the plane yields no closed loops, the plate, its welds
                                    // and the supported edges are left unchanged.
                                    if (plateRegion.FindAllClosedLoops(modelPlane, ref splitResult))
                                    {
                                        // Only the first loop on each side is considered; any
                                        // further loops from the split are ignored.
                                        Region3D closedLoopToProcess = splitResult.Item1.First().Item1;
                                        IRegion3D opppsiteLoop = null;
                                        foreach (ISegment3D segment in closedLoopToProcess.Outline.Segments)
                                        {
                                            // get the closest edge - opposite for modelPlane
                                            double distance = modelPlane.GetSigned(segment.StartPoint);
                                            // A vertex within 1e-3 of the plane cannot show the
                                            // side, so the first vertex clearly off the plane
                                            // decides which loop is kept.
                                            if (!MyUtils.IsAlmostZeroTo(distance, 1e-3))
                                            {
                                                // A negative product puts the vertex on the kept
                                                // side, so the first loop is kept; otherwise the
                                                // first loop of the other side is taken. Example:
                                                // with direction -1, a vertex at +0.05 gives -0.05,
                                                // and the first loop is kept.
                                                if (direction * distance < 0)
                                                {
                                                    // opposite direction
                                                    opppsiteLoop = closedLoopToProcess;
                                                    break;
                                                }
                                                else
                                                {
                                                    opppsiteLoop = splitResult.Item2.First().Item1;
                                                    break;
                                                }
                                            }
                                        }

                                        // Stays null when every vertex of the first loop lies on
                                        // the plane, and then the plate is not trimmed.
                                        if (opppsiteLoop != null)
                                        {
                                            // TrimRegion receives the old and the kept region;
                                            // then the kept loop becomes the plate's geometry.
                                            TrimRegion(plateRegion, opppsiteLoop);
                                            plate.RegionGeometry = opppsiteLoop;

                                            // Welds are collected here and removed only after the
                                            // loop over plate.Welds has finished.
                                            var weldsToRemove = new List<IWeld>();
                                            // process welds which goes along the edge
                                            foreach (IWeld weld in plate.Welds)
                                            {
                                                // Only welds whose second connected part has this
                                                // plate's name are adjusted.
                                                if (weld.ConnectedParts[1].Name == plate.Name)
                                                {
                                                    // Signed distances of the first line's ends,
                                                    // multiplied by direction so that positive always
                                                    // means beyond the plane, on the cut-off side.
                                                    var distanceWeldStart = direction * modelPlane.GetSigned(weld.Geometry.FirstLine.GetSegment(0).StartPoint);

                                                    var distanceWeldEnd = direction * modelPlane.GetSigned(weld.Geometry.FirstLine.GetSegment(0).EndPoint);

                                                    // An end within 1e-3 of the plane counts as not
                                                    // beyond it.
                                                    var startBeyondPlane = MyUtils.IsAlmostGreatherThan(distanceWeldStart, 0, 1e-3);
                                                    var endBeyondPlane = MyUtils.IsAlmostGreatherThan(distanceWeldEnd, 0, 1e-3);

                                                    if (startBeyondPlane || endBeyondPlane)
                                                    {
                                                        // With both ends beyond, the weld lies entirely on
                                                        // the cut-off part.
                                                        if (startBeyondPlane && endBeyondPlane)
                                                        {
                                                            // whole weld is beyond the trim plane
                                                            weldsToRemove.Add(weld);
                                                        }
                                                        else
                                                        {
                                                            // one end is beyond the trim plane
                                                            StraightLine line = weld.Geometry.FirstLine.GetSegment(0).ToStraightLine();
                                                            // Both weld lines are intersected with the same
                                                            // plane, so the first and second lines end at
                                                            // matching points.
                                                            var ptStart = modelPlane.Intersection(ref line);
                                                            StraightLine line1 = weld.Geometry.SecondLine.GetSegment(0).ToStraightLine();
                                                            var ptEnd = modelPlane.Intersection(ref line1);

                                                            // The first and second lines are replaced by new
                                                            // PolyLine3D objects built from them before their
                                                            // points are moved.
                                                            weld.Geometry.FirstLine = new PolyLine3D(weld.Geometry.FirstLine);
                                                            weld.Geometry.SecondLine = new PolyLine3D(weld.Geometry.SecondLine);
                                                            // Only the end beyond the plane is moved onto it:
                                                            // the segment end when that end is beyond, the
                                                            // segment start otherwise.
                                                            if (!startBeyondPlane && endBeyondPlane)
                                                            {
                                                                weld.Geometry.FirstLine.GetSegment(0).EndPoint = ptStart.ToCIPoint3D();
                                                                weld.Geometry.SecondLine.GetSegment(0).EndPoint = ptEnd.ToCIPoint3D();
                                                            }
                                                            else
                                                            {
                                                                weld.Geometry.FirstLine.GetSegment(0).StartPoint = ptStart.ToCIPoint3D();
                                                                weld.Geometry.SecondLine.GetSegment(0).StartPoint = ptEnd.ToCIPoint3D();
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Removal goes through the connection model rather
                                            // than through plate.Welds.
                                            foreach (var weld in weldsToRemove)
                                            {
                                                connectionModel.RemovePart(weld);
                                            }

                                            if (shortBeam != null)
                                            {
                                                // New supported edges are added only when the beam
                                                // already has at least one, because the first entry
                                                // supplies the edge location and side.
                                                if (shortBeam.SupportedEdges?.Count > 0)
                                                {
                                                    foreach (ISegment3D edge in plate.RegionGeometry.Outline.Segments)
                                                    {
                                                        // An outline edge counts as lying on the plane when
                                                        // both its ends are within 1e-3 of it. Because of
                                                        // the break, only the first such edge is added.
                                                        if (MyUtils.IsAlmostZeroTo(modelPlane.GetSigned(edge.StartPoint), 1e-3))
                                                        {
                                                            if (MyUtils.IsAlmostZeroTo(modelPlane.GetSigned(edge.EndPoint), 1e-3))
                                                            {
                                                                // get edge on the plane
                                                                SupportedEdge edgeLocation = shortBeam.SupportedEdges[0];

                                                                // The new entry uses the plate's cut edge as its
                                                                // location line and copies EdgeLocation and Side
                                                                // from the beam's first supported edge.
                                                                SupportedEdge origEdge = new SupportedEdge()
                                                                {
                                                                    LocationLine = edge,
                                                                    Plate = plate,
                                                                    EdgeLocation = edgeLocation.EdgeLocation,
                                                                    Side = edgeLocation.Side
                                                                };

                                                                shortBeam.SupportedEdges.Add(origEdge);
                                                                break;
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

                        if (beam.ShortBeam.SolidBlocks.Count > 0)
                        {
                            if (beam.ShortBeam.IsLengthModifiable)
                            {
                                foreach (ISolidBlock item in beam.ShortBeam.SolidBlocks)
                                {
                                    IMesh mesh = new Mesh();
                                    mesh.Merge(item.Mesh);

                                    var segments = beam.ShortBeam.Contour.Segments;
                                    // The plane normal runs from the start of the first contour
                                    // segment to the end of the last. Example: a start at (0,0,0)
                                    // and an end at (0,0,0.3) give a normal of (0,0,0.3).
                                    Vector3D normal = new Vector3D(
                                        segments.Last().EndPoint.X - segments.First().StartPoint.X,
                                        segments.Last().EndPoint.Y - segments.First().StartPoint.Y,
                                        segments.Last().EndPoint.Z - segments.First().StartPoint.Z);
                                    // geometryPlane lies at the contour start and faces back along
                                    // the contour; endPlane lies at the contour end and faces
                                    // forward.
                                    IPlane geometryPlane = new Plane(segments.First().StartPoint, new Vector3D(-normal.DirectionX, -normal.DirectionY, -normal.DirectionZ));
                                    IPlane endPlane = new Plane(segments.Last().EndPoint, normal);

                                    // Whatever IsReversed says, the mesh is cut by endPlane, and
                                    // top-edge beams are also cut by geometryPlane.
                                    if (beam.ShortBeam.IsReversed)
                                    {
                                        mesh = mesh.CutByPlane(endPlane);
                                        if (beam.ShortBeam.IsTopEdge)
                                        {
                                            mesh = mesh.CutByPlane(geometryPlane);
                                        }
                                    }
                                    else
                                    {
                                        mesh = mesh.CutByPlane(endPlane);
                                        if (beam.ShortBeam.IsTopEdge)
                                        {
                                            mesh = mesh.CutByPlane(geometryPlane);
                                        }
                                    }

                                    // The cut mesh is closed again before it replaces the block's
                                    // mesh.
                                    item.Mesh = mesh.ToClosedMesh();
                                }
                            }
                        }
                    }
                }
            }

            // Selects automatic welds with at least one supported-edge plate for which
            // ElementsToCheckNotEqual returns false. The number compared with the plate id is
            // ConPlateNo when RFEMPlateNo is 0, and ConPlateNo2 otherwise.
            var welds = connectionModel.Parts.Welds.Where((weld) => weld.IsAutoType == true).Where(w => w.SupportedEdges.Select(s => s.Plate).Any(p => !connectionModel.ElementsToCheckNotEqual(p.Id, p.OriginalPlate.RFEMPlateNo == 0 ? p.OriginalPlate.ConPlateNo : p.OriginalPlate.ConPlateNo2)));
            // Runs once, after all beams are processed. The LINQ query is deferred, so it is
            // evaluated against the model as the changes above left it.
            MyUtils.SavePluginManagedStateNoRectangler(context, connectionModel, welds, false);

            return l_Result;
        }
    }
}
