/*
 * Cuts a set of plates where they meet a member beam and returns the resulting cut segments
 * together with the plate pairs that failed. First it builds 2D cut regions from the plates' own
 * regions, either by offsetting the combined outlines or by widening each plate outline into a
 * band. It then unions and simplifies those regions and lifts them to 3D polygons. Each plate is
 * cut through CutExtensions.CutPlateWithBeams, along a separate path when its plane contains the
 * member direction. One ClipperController instance is shared by the union step and by every cut
 * call.
 */
namespace SyneLin.Connections.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using CI;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Mathematics;

    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;

    using Singletons;

    using ClipperLib;

    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;

    public partial class CutCommand : ConnectionCommandBase
    {
        private static (List<CutSegment>, List<(IPlate, IPlate)>) CutPlatesAlongBeam(IConnectionModel model,
            IConnectedBeam cutBeam, IPlate[] plateToCut, IConnectedBeam member, double width,
            CutMethod cutMethod,
            PlateSideCode side = PlateSideCode.Default)
        {
            // Capacity is set to the number of input plates, since each plate contributes at most
            // one cut segment.
            var platesCuts = new List<CutSegment>(plateToCut.Length);
            var pc = new ClipperController(5, 1E+08, false);
            pc.Clear(false);
            // pc and cc refer to the same controller; cc is reused for the region union and for
            // every CutPlateWithBeams call below.
            ClipperController cc = pc;
            // Gets the plate regions for the member and cut beam; entries may be null and are
            // skipped wherever they are read.
            var plateRegions = new List<CutItem>(CreateCuts(member, cutBeam, plateToCut));

            // nr holds the region count here; the merged-outline branch below reassigns it to the
            // intersection count, while the per-region branch still relies on this value.
            var nr = plateRegions.Count;

            CI.Geometry2D.IPolyLine2D[] existRegions = new CI.Geometry2D.IPolyLine2D[nr];

            // Ends up positive only if the first region is present and every present region has
            // the same plate thickness within 1E-06. A mismatch sets it to -1, and a missing first
            // region leaves 0 that later turns into -1.
            double thickness = 0;

            for (int ii = 0; ii < nr; ii++)
            {
                var beamPart = plateRegions[ii];
                if (beamPart != null)
                {
                    existRegions[ii] = beamPart.Region.Outline;

                    double newThickness = beamPart.Plates[0].Thickness;
                    if (ii == 0)
                    {
                        thickness = newThickness;
                    }
                    else if (!CiMath.AreEqual(thickness, newThickness, 1E-06))
                    {
                        thickness = -1;
                    }
                }
            }

            IPolyLine2D[] intersections;
            // Combined outlines are computed only for a common positive thickness; otherwise the
            // empty array sends the code to the per-region path.
            if (thickness > 0)
            {
                intersections = existRegions.Offset(1E-06).ToArray();
            }
            else
            {
                intersections = new IPolyLine2D[0];
            }

            var cutRegions = new List<IPolyLine2D>();

            // The combined path runs only when the tiny offset produced some outlines but not one
            // per input region; with equal counts each region is widened separately instead.
            if (intersections.Count() > 0 && intersections.Count() != existRegions.Length)
            {
                OffsetController cliper = new OffsetController(5, 1E+08, false);
                nr = intersections.Count();
                for (int ii = 0; ii < nr; ii++)
                {
                    var item = intersections[ii];

                    if (!item.IsClosed)
                    {
                        // An open outline whose start matches its last segment end within 1E-06 is
                        // closed, so it gets a closed polygon offset rather than a butt-ended
                        // strip.
                        if (CiMath.AreEqual(item.StartPoint, item.Segments.Last().EndPoint, 1E-06))
                        {
                            item.Close();
                        }
                    }

                    if (item.IsClosed)
                    {
                        var region = new Region2D(item);
                        // The closed outline grows by half the plate thickness plus the requested
                        // width, e.g. thickness 10 and width 2 give an offset of 7.
                        var offsets = cliper.Offset(region, thickness / 2 + width,
                            ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0);
                        if (offsets == null)
                        {
                            // A closed outline that cannot be offset aborts the whole command
                            // rather than leaving a gap in the cut.
                            throw new InvalidCSException(ErrorMessages.createContourFail);
                        }

                        cutRegions.Add(offsets.Outline);
                    }
                    else
                    {
                        double value1 = thickness / 2 + width;
                        // An open outline is widened into a butt-ended strip; a non-positive
                        // distance is clamped to 1E-06 so the strip never collapses or inverts.
                        var polyres = new OffsetController(5, 1E+08, false).Offset(item, (value1 <= 0.0) ? 1E-06 : value1, JoinType.jtMiter,
                            EndType.etOpenButt, 0, false, 5);
                        foreach (var offsets2 in polyres)
                        {
                            cutRegions.Add(offsets2);
                        }
                    }
                }
            }
            else
            {
                for (int ii = 0; ii < nr; ii++)
                {
                    var beamPart = plateRegions[ii];
                    if (beamPart != null)
                    {
                        double thickness2 = beamPart.Plates[0].Thickness;
                        IPolyLine2D poly = existRegions[ii];

                        // posuniu sablony do rovnnice
                        Vector offsetVector;

                        // neposouvat sablonu pokud se jedna o 2x sraznik
                        if (member.IsChamfer() && cutBeam.IsChamfer())
                        {
                            offsetVector = new Vector(0, 0);
                        }
                        else
                        {
                            // The vector runs from the end of the first segment back to the start
                            // point, scaled to length 1E-06.
                            offsetVector = poly.StartPoint - poly.Segments[0].EndPoint;
                            offsetVector.Normalize();
                            offsetVector = offsetVector * 1E-06;
                        }

                        // The start point moves by that vector and the last segment end moves by
                        // its opposite, so when both chamfer checks hold the outline stays
                        // unchanged.
                        poly.StartPoint = poly.StartPoint + offsetVector;
                        ISegment2D lastSeg = poly.Segments[poly.Segments.Count - 1];
                        lastSeg.EndPoint = lastSeg.EndPoint - offsetVector;

                        // The outline is offset to both sides by half the plate thickness, and
                        // MergePolyLines joins the two offsets into one band as thick as the
                        // plate.
                        double dw = thickness2 / 2;

                        var p2 = poly.Offset(dw);
                        var p3 = poly.Offset(-dw);
                        var polygonRegions = MergePolyLines(p2, p3);

                        if (!width.IsZero(1E-09))
                        {
                            dw = width;
                            // A negative width may shrink the band but not below zero. With
                            // thickness 10 and width -8 the distance is clamped to -5 + 1E-06.
                            if (dw <= -thickness2 / 2.0)
                            {
                                dw = -(thickness2 / 2.0) + 1E-06;
                            }

                            // Only the first polygon of the offset result is kept; a null result
                            // drops this region.
                            polygonRegions = new OffsetController(5, 1E+08, false).Offset(polygonRegions, dw, JoinType.jtMiter, EndType.etClosedPolygon, 0, false, 5)
                                .FirstOrDefault();
                        }

                        if (polygonRegions != null)
                        {
                            cutRegions.Add(polygonRegions);
                        }
                    }
                }
            }

            // Overlapping regions from several plates are merged into one set of outlines before
            // cutting.
            if (cutRegions.Count > 1)
            {
                cc.Clear();

                cc.AddPolygons(cutRegions, PolyType.ptSubject);

                cutRegions = cc.Union().Select(cutRegions1 => cutRegions1.Outline).ToList();
            }

            int counti = 0;

            while (counti < cutRegions.Count)
            {
                cutRegions[counti].SimplifyPolyLine(1E-05);

                counti++;
            }

            // The cut regions become 3D polygons at zero elevation; only the branch for plates not
            // parallel to the member reads them.
            var cutParts = cutRegions.Select(x => x.ToPolygon3D(0)).ToArray();

            var cutBeamDir = member.GetBeamLine().Direction;

            var failesPlates = new List<(IPlate, IPlate)>();

            for (int i = 0; i < plateToCut.Length; i++)
            {
                var plate = plateToCut[i];
                var surface = plate.GetSurface();

                // A zero dot product means the plate normal is perpendicular to the member
                // direction, so the plate plane contains the beam axis.
                var dotprod = Vector3D.DotProduct(surface.Normal, cutBeamDir);

                IList<IPlate> plateParts = null;

                if (dotprod.IsZero(1E-07))
                {
                    var plateRegionI = plate.Region.ToRegion2D(plate.LCS);
                    // For such a plate the cutters come from neighbouring plates instead of from
                    // the merged cut regions.
                    plateParts = FindNeighbourPlates(member, plate, width);

                    var cutPartConvers = plateParts.Select(x => x.ToPolygon2D()).ToList();

                    if (!width.IsZero(1E-09))
                    {
                        // Runs backwards so RemoveAt does not shift entries that are not yet
                        // visited; a neighbour whose width offset fails is dropped.
                        for (int j = cutPartConvers.Count - 1; j >= 0; j--)
                        {
                            var cutPartConver = cutPartConvers[j];
                            var regionOffset = new OffsetController(5, 1E+08, false).Offset(cutPartConver, width, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0, 5).FirstOrDefault();
                            if (regionOffset != null)
                            {
                                cutPartConvers[j] = regionOffset.Reduce(10);
                            }
                            else
                            {
                                cutPartConvers.RemoveAt(j);
                            }
                        }
                    }

                    // Stays at int.MinValue unless the second cut runs, so the later bestIndex ==
                    // -1 test only reacts to that second call.
                    var bestIndex = int.MinValue;
                    // The first cut uses the neighbour polygons; its return code decides whether
                    // the cut and welds are removed when no part comes back.
                    var fail = CutExtensions.CutPlateWithBeams(cc, cutBeam, member, plate, plateRegionI, cutPartConvers, cutMethod,
                        out CutSegment plateCutPart, ref failesPlates, false, 0.005, side);

                    if (GetPlatePartForInfinityPlate(member, plate, width, ref plateParts, out Polygon3D cutPart))
                    {
                        ISegment3D cutSegment = null;
                        var plateOutline = plate.Region.Outline;

                        var index = 1;
                        // Scanning starts at index 1 and takes the first outline segment that is
                        // not parallel to the member direction. Its line is then intersected with
                        // the cut regions in the member's Y-Z plane.
                        while (index < plateOutline.Count)
                        {
                            var segment = plateOutline[index];
                            var crossProduct = GeomOperation.Cross(GeomOperation.Subtract(segment.EndPoint, segment.StartPoint), new CI.Geometry3D.Vector3D(cutBeamDir));
                            if (!crossProduct.Magnitude.IsZero(1E-06))
                            {
                                cutSegment = segment;
                                break;
                            }
                            index++;
                        }

                        var segmentStart = member.LCS.TransformToLCS(cutSegment.StartPoint);
                        var segmentEnd = member.LCS.TransformToLCS(cutSegment.EndPoint);
                        var lineStart = new Point(segmentStart.Y, segmentStart.Z);
                        Vector lineDirection = new Point(segmentEnd.Y, segmentEnd.Z) - lineStart;
                        // Intersections that match under AreIntersectionsEqual are merged, so a
                        // vertex shared by two outlines counts once.
                        var cutIntersections = CI.Extension.Distinct(new IntersectionController().Intersect(cutRegions, ref lineStart, ref lineDirection), AreIntersectionsEqual).ToList();
                        var intersectionCount = cutIntersections.Count;
                        // Without crossings there is nothing to add, so the result of the first
                        // cut is applied directly.
                        if (intersectionCount <= 0)
                        {
                            goto applyPlateCut;
                        }

                        IPoint3D firstPoint;
                        IPoint3D lastPoint;
                        var lines = cutPart.Intersect(surface);
                        // The lengthwise span comes from the cut part's intersection with the
                        // plate surface, or otherwise from the first member centre line segment.
                        if (lines.Count > 0)
                        {
                            firstPoint = new CI.Geometry3D.Point3D(lines[0].P1);
                            lastPoint = new CI.Geometry3D.Point3D(lines.Last().P2);
                        }
                        else
                        {
                            firstPoint = member.BeamCentreLine3D()[0].StartPoint;
                            lastPoint = member.BeamCentreLine3D()[0].EndPoint;
                        }

                        firstPoint = member.LCS.TransformToLCS(firstPoint);
                        lastPoint = member.LCS.TransformToLCS(lastPoint);

                        var offSetPoint = new Point3D[intersectionCount];
                        var offSetPoint2 = new Point3D[intersectionCount];

                        for (int ii = intersectionCount - 1; ii >= 0; ii--)
                        {
                            // Each crossing becomes two points in member LCS, with X taken before
                            // the span start and after the span end by width, and Y and Z from the
                            // crossing. They are then converted into plate LCS.
                            var point = new Point3D(firstPoint.X - width, cutIntersections[ii].Point.X, cutIntersections[ii].Point.Y);
                            offSetPoint[ii] = member.LCS.MapToGlobal(point);
                            point.X = lastPoint.X + width;
                            offSetPoint2[ii] = member.LCS.MapToGlobal(point);
                            offSetPoint[ii] = plate.LCS.TransformToLCS(offSetPoint[ii]);
                            offSetPoint2[ii] = plate.LCS.TransformToLCS(offSetPoint2[ii]);
                        }

                        cutPartConvers = new List<IPolygon2D>(intersectionCount / 2);
                        // Crossings are paired as (0,1), (2,3) and so on into quadrilaterals
                        // closed by repeating the first point. Four crossings give two cutters,
                        // three give one, and the last odd crossing is ignored.
                        for (int ii = 1; ii < intersectionCount; ii += 2)
                        {
                            IPolygon2D polygon1 = new Polygon2D(5)
                            {
                                new Point(offSetPoint[ii - 1].X, offSetPoint[ii - 1].Y),
                                new Point(offSetPoint[ii].X, offSetPoint[ii].Y),
                                new Point(offSetPoint2[ii].X, offSetPoint2[ii].Y),
                                new Point(offSetPoint2[ii - 1].X, offSetPoint2[ii - 1].Y),
                            };
                            polygon1.Add(polygon1[0]);
                            cutPartConvers.Add(polygon1);
                        }

                        bestIndex = CutExtensions.CutPlateWithBeams(cc, cutBeam, member, plate, plateRegionI, cutPartConvers, cutMethod,
                            out CutSegment platePart, ref failesPlates, false, 0.005, side);

                        // Parts from both cuts are combined. If only the second produced one, it
                        // is used unless the first returned -1, and its code then replaces fail.
                        if (platePart != null && plateCutPart != null)
                        {
                            CI.Extension.AddRange(plateCutPart.Components, platePart.Components);
                        }
                        else
                        {
                            if (plateCutPart == null && platePart != null && fail != -1)
                            {
                                plateCutPart = platePart;
                                fail = bestIndex;
                            }
                        }
                    }
                    else if (fail == 0 && member is StubBeam && cutBeam != null && IsBeamOnOppositeSide(cutBeam, member, plate))
                    {
                        // A stub member whose cut beam lies on the opposite side of the plate
                        // loses this plate's cut and its adapted and beam welds.
                        model.RemoveCutAt(plate);
                        model.AdaptedWelds.Remove(plate.AdaptedWeldKey);
                        cutBeam.Welds.Remove(plate.WeldKey);
                        cutBeam.RemoveCutAt(plate, false);
                    }

                    applyPlateCut:
                    if (plateCutPart != null)
                    {
                        platesCuts.Add(plateCutPart);
                    }
                    else
                    {
                        // Nothing is removed unless a cut returned -1. Without a cut beam the
                        // plate is removed from the caller's array by nulling its entry.
                        if (fail == -1 || bestIndex == -1)
                        {
                            model.RemoveCutAt(plate);
                            model.AdaptedWelds.Remove(plate.AdaptedWeldKey);
                            if (cutBeam != null)
                            {
                                cutBeam.Welds.Remove(plate.WeldKey);
                                cutBeam.RemoveCutAt(plate, false);
                            }
                            else
                            {
                                plateToCut[i] = null;
                            }
                        }
                    }
                }
                else
                {
                    // For a plate crossing the member direction, nothing is cut when
                    // GetPlatePartForInfinityPlate finds no part. A stub member on the opposite
                    // side only loses the plate's model cut and its beam weld.
                    if (!GetPlatePartForInfinityPlate(member, plate, width, ref plateParts, out Polygon3D cutPart))
                    {
                        if (member is StubBeam && cutBeam != null && IsBeamOnOppositeSide(cutBeam, member, plate))
                        {
                            model.RemoveCutAt(plate);
                            cutBeam.Welds.Remove(plate.WeldKey);
                        }
                    }
                    else
                    {
                        var plateRegion = plate.Region.ToRegion2D(plate.LCS);

                        Polygon2D[] cutPartConverss = new Polygon2D[cutParts.Length];
                        for (int ii = 0; ii < cutParts.Length; ii++)
                        {
                            Polygon3D item = cutParts[ii];
                            int count_i = item.Count;
                            Polygon2D itemPoly = new Polygon2D(count_i);
                            for (int j = 0; j < count_i; j++)
                            {
                                // Each vertex of the merged cut polygons is mapped through the
                                // plate surface with the member direction, then into plate LCS,
                                // keeping only X and Y.
                                Point3D offsetVec = surface.MapToGlobal(item[j], cutBeamDir);
                                offsetVec = plate.LCS.TransformToLCS(offsetVec);
                                itemPoly.Add(new Point(offsetVec.X, offsetVec.Y));
                            }

                            cutPartConverss[ii] = itemPoly;
                        }

                        var fail = CutExtensions.CutPlateWithBeams(cc, cutBeam, member, plate, plateRegion, cutPartConverss, cutMethod,
                            out CutSegment plateCutPart, ref failesPlates, false, 0.005, side);

                        if (plateCutPart != null)
                        {
                            platesCuts.Add(plateCutPart);
                        }
                        else
                        {
                            // Code -1 removes the plate's cut and welds as in the parallel branch;
                            // code 2 aborts the command.
                            if (fail == -1)
                            {
                                model.RemoveCutAt(plate);
                                model.AdaptedWelds.Remove(plate.AdaptedWeldKey);
                                if (cutBeam != null)
                                {
                                    cutBeam.Welds.Remove(plate.WeldKey);
                                    cutBeam.RemoveCutAt(plate, false);
                                }
                                else
                                {
                                    plateToCut[i] = null;
                                }
                            }
                            else if (fail == 2)
                            {
                                throw new InvalidCSException(ErrorMessages.CreatePlatePartFail);
                            }
                        }
                    }
                }
            }

            // failesPlates is filled only by the CutPlateWithBeams calls through its ref
            // parameter.
            return (platesCuts, failesPlates);
        }
    }
}
