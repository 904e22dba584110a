/*
 * Trims a lap-splice plate outline so that it clears a connected beam, and records the welds or
 * side surfaces that the gusset needs. The boundary is mapped into the plate's 2D frame and loaded
 * as the Clipper subject. Then one clip polygon is added, built in one of two ways. For a straight
 * beam it is a strip around the projected axis, and welds are created from that strip's edges
 * inside the plate. For any other beam it is a quadrilateral between two virtual surfaces, and
 * those surfaces are also appended to the caller's list. A Clipper difference then gives the
 * outline that is written back into the plate region.
 */
using CI.Geometry2D;
using CI.Geometry2D.Shapes;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public sealed partial class GussetCommand3 : ConnectionCommandBase
    {
        /// <summary>
        /// Mutates lapSplicePlane, connectionModel's welds, selectedVirtualSurfaces and the shared
        /// clipperController. The plate region is rewritten only when the difference yields at
        /// least one region.
        /// </summary>
        private static void AddGussetGeometry(
            IConnectionModel connectionModel,
            IScriptExecutionContext context,
            IGussetParam param,
            IPlate parentPlate,
            IRegion3D lapSplicePlane,
            IMatrix44 transformation3DTo2D,
            List<Tuple<IConnectedBeam, IVirtualSurface>> selectedVirtualSurfaces,
            ClipperController clipperController,
            CutCommandParam cutCommandParam)
        {
            var connectedBeam = param.ConnectedBeam;
            var isStraightBeam = connectedBeam.IsStraightBeam();
            var axisLine = connectedBeam.Axis;

            // The plate normal, used later for the in-plane direction across the beam in the
            // non-straight branch.
            var direction = (parentPlate.Normal3D).ToVector3D();
            PolyLine3D plane = lapSplicePlane.Boundary.CastToPolyline3D();
            Transformation.Transform(transformation3DTo2D, plane);
            IList<IPoint3D> listPoints = new List<IPoint3D>(plane.Count + 1);
            // Densifies the projected boundary with extra points near its segments, passing 15, so
            // the polygon used by the secondary clipper follows the outline closely.
            GeometryTools.AddPointsToLineNearSegments(plane, listPoints, true, 15);
            Polygon2D polygon = listPoints.Select(c => new System.Windows.Point(c.X, c.Y)).ToPolygon2D();
            // The controller is passed in and reused, so clearing it stops paths from an earlier
            // call being subtracted too.
            clipperController.Clear();
            clipperController.AddPath(lapSplicePlane.Boundary.GetPolyline2D(transformation3DTo2D), PolyType.ptSubject);



            if (isStraightBeam)
            {
                #region RetrieveIntersections

                System.Windows.Rect sectionBounds = connectedBeam.CrossSection.Bounds;
                double sectionSize = Math.Max(sectionBounds.Width, sectionBounds.Height);

                IPolyLine2D axisLine2D = connectedBeam.AxisPolyline.GetPolyline2D(transformation3DTo2D);
                // Perpendicular of the first projected axis segment, scaled to half the larger
                // section dimension. A 200 by 300 section gives an offset of 150 on each side, so
                // the strip is 300 wide.
                System.Windows.Vector perpendicularFilter = (axisLine2D.Segments[0].EndPoint - axisLine2D.StartPoint).Perpendicular();
                perpendicularFilter.Normalize();
                perpendicularFilter = perpendicularFilter * (sectionSize / 2);

                // Closed rectangle along the first axis segment, offset to both sides, acting as
                // the beam footprint to remove from the plate.
                var areaPolyline = new PolyLine2D();
                areaPolyline.StartPoint = axisLine2D.StartPoint + perpendicularFilter;
                IPolyLine2D area = areaPolyline;
                area.Segments.Add(new LineSegment2D(axisLine2D.Segments[0].EndPoint + perpendicularFilter));
                area.Segments.Add(new LineSegment2D(axisLine2D.Segments[0].EndPoint - perpendicularFilter));
                area.Segments.Add(new LineSegment2D(axisLine2D.StartPoint - perpendicularFilter));
                area.Close();

                // Only a non-zero reference-to-beam angle reshapes the contour; otherwise the
                // plain rectangle is kept.
                if (!param.AngleBetweenReferenceAndBeam.AlmostEqual0())
                {
                    CorrectContourForAngles(param, ref area);
                }


                clipperController.AddPath(area, PolyType.ptClip);
                // A separate controller keeps the weld-line clipping apart from the main subject
                // and clip paths. The strip's two long edges are subjects and the densified plate
                // outline is the clip.
                var newClipper = new ClipperController(5, 100000000, false);
                newClipper.AddPath(polygon, PolyType.ptClip);
                var polygon2 = new Polygon2D();
                polygon2.Add(axisLine2D.StartPoint + perpendicularFilter);
                polygon2.Add(axisLine2D.Segments[0].EndPoint + perpendicularFilter);
                newClipper.AddPath(polygon2, PolyType.ptSubject);
                var polygon3 = new Polygon2D();
                polygon3.Add(axisLine2D.StartPoint - perpendicularFilter);
                polygon3.Add(axisLine2D.Segments[0].EndPoint - perpendicularFilter);
                newClipper.AddPath(polygon3, PolyType.ptSubject);

                // region/s which gusset creates at the end of the beam
                var paths = newClipper.GetSolutionsAsPolygons();

                // Plane built from the beam axis point and its direction, used to place each
                // weld's second geometry.
                var beamAxis = new Plane3D(axisLine.Point, axisLine.Direction);

                foreach (var poly in paths)
                {


                    // One weld per solution path, joining the parent plate to the beam with the
                    // bearing plate passed along.
                    var weld = connectionModel.Welds.CreateWeld(context, parentPlate, connectedBeam as IWeldable, param.BearingPlate);
                    var weldGeometry = new WeldGeometry();

                    weld.Geometry = weldGeometry;


                    var locus1 = GeometryTools.GetTransformedThrough2Dto3D(poly, transformation3DTo2D);

                    var polyline1 = locus1.CastToPolyline3D();


                    // The first segment of the weld line is intersected with the axis plane. The
                    // polyline is then moved by the offset from that intersection to the axis
                    // point, so the crossing lands on the axis point.
                    var point = beamAxis.GetIntersection(locus1[0] as ILineSegment3D);
                    var vector = beamAxis.Point - point;
                    Transformation.Move(polyline1, vector);


                    weldGeometry.Geometry1 = locus1;
                    weldGeometry.Geometry2 = polyline1;
                }


                #endregion

            }
            else
            {
                // The beam bounds, inflated by 5, are passed to the virtual-surface enumeration
                // for non-circular sections.
                var box = new CircumscribedBox((CircumscribedBox)connectedBeam.Bounds);
                box.Inflate(5);
                var firstSegment = connectedBeam.AxisPolyline[0] as ILineSegment3D;
                StraightLine axisLine3D = connectedBeam.Axis;
                var normalBack = axisLine3D.Direction;
                normalBack.Normalize();
                // Axis direction crossed with the plate normal, which gives a unit direction lying
                // in the plate and perpendicular to the beam axis.
                normalBack = Vector3D.CrossProduct(normalBack, direction);
                normalBack.Normalize();
                // Front centre is where the first axis segment meets the plane at the connected
                // beam end. The back centre is the axis reference point.
                var centerFront = Gusset.GetEndPlane(connectedBeam, Gusset.ToBeamEnd(connectedBeam.ConnectedEnd)).GetIntersection(firstSegment);
                var centerBack = axisLine3D.Point;


                IVirtualSurface[] surfaces = null;

                if (connectedBeam.IsCircularHollowSection())
                {
                    // For a circular hollow section, the surfaces come from a split of the tube
                    // into front and back parts. If the split fails, surfaces stays null and no
                    // clip is added.
                    if (TryGetHollowSectionSplit(connectedBeam, parentPlate.Normal3D, cutCommandParam, out int frontIndex, out int backIndex, out double frontAngle, out double backAngle))
                    {
                        var hollowSection = connectedBeam.CrossSection.Components.Items[0].Shape as CssSteelCircularHollow;

                        // Plate indices from the split are offset by one when looking up the
                        // beam's plates.
                        var frontPlate = connectedBeam.Plates[frontIndex + 1];
                        double frontCos = Math.Cos(frontAngle);
                        double frontSin = Math.Sin(frontAngle);
                        // Point on the tube wall in the local y-z plane with a radial normal. With
                        // angle 0 and radius 50 this gives point (0, 50, 0) and normal (0, 1, 0).
                        var frontPoint = new Point3D(0, hollowSection.Radius * frontCos, hollowSection.Radius * frontSin);
                        var frontNormal = new Vector3D(0, frontCos, frontSin);

                        var backPlate = connectedBeam.Plates[backIndex + 1];
                        double backCos = Math.Cos(backAngle);
                        double backSin = Math.Sin(backAngle);
                        var backPoint = new Point3D(0, hollowSection.Radius * backCos, hollowSection.Radius * backSin);
                        var backNormal = new Vector3D(0, backCos, backSin);

                        surfaces = new IVirtualSurface[]
                        {
                            new VirtualSurface(frontPoint, frontNormal, new IPlate[] { frontPlate }),
                            new VirtualSurface(backPoint, backNormal, new IPlate[] { backPlate })
                        };
                    }
                }
                else
                {
                    surfaces = Gusset.EnumerateVirtualSurfaces(box, centerFront, normalBack);
                }


                // Only exactly two surfaces define the quadrilateral; any other count leaves the
                // plate untrimmed by this beam.
                if (surfaces != null && surfaces.Length == 2)
                {
                    selectedVirtualSurfaces.AddRange(surfaces.Select(c => new Tuple<IConnectedBeam, IVirtualSurface>(connectedBeam, c)));

                    // intersection with beam
                    var plane1 = new Plane3D(connectedBeam.LCS.ToGlobal(surfaces[0].Point), connectedBeam.LCS.ToGlobalVector(surfaces[0].Normal));
                    var plane2 = new Plane3D(connectedBeam.LCS.ToGlobal(surfaces[1].Point), connectedBeam.LCS.ToGlobalVector(surfaces[1].Normal));

                    // Lines through the front and back centres along the cross direction meet each
                    // surface plane, giving four corners.
                    var frontPoint1 = plane1.FindLineIntersection(centerFront, normalBack);
                    var frontPoint2 = plane2.FindLineIntersection(centerFront, normalBack);
                    var backPoint1 = plane1.FindLineIntersection(centerBack, normalBack);
                    var backPoint2 = plane2.FindLineIntersection(centerBack, normalBack);

                    // Corners are ordered front1, back1, back2, front2 and then repeated at index
                    // 4. Connecting them in this order avoids a crossed quadrilateral.
                    var plateFrontLocus = new Point3D[5];
                    plateFrontLocus[0] = transformation3DTo2D.TransformPosition(frontPoint1);
                    plateFrontLocus[1] = transformation3DTo2D.TransformPosition(backPoint1);
                    plateFrontLocus[2] = transformation3DTo2D.TransformPosition(backPoint2);
                    plateFrontLocus[3] = transformation3DTo2D.TransformPosition(frontPoint2);
                    plateFrontLocus[4] = plateFrontLocus[0];




                    var locus1 = new PolyLine2D(6);
                    locus1.StartPoint = new System.Windows.Point(plateFrontLocus[0].X, plateFrontLocus[0].Y);
                    IPolyLine2D lociii = locus1;
                    for (int i = 1; i < plateFrontLocus.Length; i++)
                    {
                        lociii.Segments.Add(new LineSegment2D(new System.Windows.Point(plateFrontLocus[i].X, plateFrontLocus[i].Y)));
                    }

                    // The same angle correction as the straight case, applied before closing.
                    if (!param.AngleBetweenReferenceAndBeam.AlmostEqual0())
                    {
                        CorrectContourForAngles(param, ref lociii);
                    }

                    lociii.Close();

                    clipperController.AddPath(lociii, PolyType.ptClip);
                }
            }



            // Subject minus clips is the plate outline with the beam footprint removed.
            var regions = clipperController.Execute(ClipType.ctDifference);
            if (regions != null && regions.Any())
            {
                // Only the first resulting region is kept, closed and mapped back to 3D to replace
                // the plate boundary.
                var polyline = regions.First().Outline;
                polyline.Close();
                lapSplicePlane.Rewrite(polyline.GetPolyline3D(transformation3DTo2D));
            }
        }
    }
}
