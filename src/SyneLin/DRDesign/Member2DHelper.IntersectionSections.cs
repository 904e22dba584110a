/*
 * Builds the section geometry that places a slab member inside a 2D detail model.
 * RotateRegionsToMatrix transforms the member's sorted regions, layer rectangle and span line by
 * one rotation-and-translation matrix, correcting angle and offset from the parent span's
 * attribute when there is one. CreateIntersectionSection cuts the regions along a line across the
 * span and records the cut as a segment carrying a section attribute. BuildMemberElements splits
 * the member length into equal parts. CreateBoundaryPolyLine and GetComponentSpan measure the
 * extent of regions or point sets.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using ServiceTypes.BaseData;
using ServiceTypes.Geometry2D;
using ServiceTypes.Math;
using ServiceTypes.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        /// <summary>
        /// Cuts every region in the sorted lists along a line through the span start point,
        /// perpendicular to the span direction; both the point and the direction come from the
        /// layer rectangle and extraSpan. Nothing is added unless both lookups succeed and the cut
        /// yields at least two points. The points are joined in the order the locator returns them.
        /// </summary>
        private static void CreateIntersectionSection(IDRModel2D model, IMember1DParam beam, Model2DGroup exteriorsGroup, DetailPositionType posType,
            ref List<SortedRegions> regions, ref PolyLine2D layerRectList, double extraSpan)
        {
            Point spanStart = new Point();
            if (Context2D.GetSpanLine(layerRectList, extraSpan, ref spanStart))
            {
                Vector direction = new Vector();
                if (Context2D.GetDirection(layerRectList, extraSpan, ref direction))
                {
                    // The cut must run across the span, so the normal of the direction is used,
                    // and normalizing gives the locator a unit vector.
                    Vector vectorNorm = direction.GetNormalVector();
                    vectorNorm.Normalize();

                    IntersectionLocator2D intersectionLocator = new IntersectionLocator2D();
                    IEnumerable<IRegion2D> allRegionList = regions.SelectMany(p => p.Regions);
                    List<IntersectionData> intersectionData = intersectionLocator.CalcIntersectionPointList(allRegionList, ref spanStart, ref vectorNorm);

                    if (intersectionData != null && intersectionData.Count() >= 2)
                    {
                        // An existing point is reused only when its position equals the span start
                        // exactly; otherwise a new Point2D is created through the factory and
                        // moved there.
                        SolverData spanData = model.Values.Data.FirstOrDefault(p => p is Point2D && (p as Point2D).Position == spanStart);
                        if (spanData == null)
                        {
                            spanData = (model.Factory as IDRModelFactory2D).CreatePoint2D(null);
                            (spanData as Point2D).Move(spanStart);
                        }

                        PolyLine2D outline = new PolyLine2D { StartPoint = (Vector)intersectionData[0].Point };
                        foreach (IntersectionData interData in intersectionData.Skip(1))
                        {
                            outline.Segments.Add(new LineSegment2D(interData.Point));
                        }
                        // A segment is created only when no SegmentLine2D already holds a polyline
                        // equal to this outline, so the same cut is not recorded twice.
                        if (model.Values.Data.FirstOrDefault(p => p is SegmentLine2D && object.Equals((p as SegmentLine2D).PolyLine, outline)) == null)
                        {
                            SolverData span = (model.Factory as IDRModelFactory2D).CreateSegmentLine2D(null);
                            (span as SegmentLine2D).PolyLine = outline;
                            (span as SegmentLine2D).EndPoint = spanData as Point2D;

                            // The attribute links the segment to the exterior group, the extraSpan
                            // value and the detail position.
                            Section1DAttribute spanAttr = new Section1DAttribute();
                            spanAttr.ExteriorGroup = exteriorsGroup;
                            spanAttr.LayerRect = extraSpan;
                            spanAttr.Location = posType;
                            span.AddAttribute(spanAttr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one matrix that rotates by the member's angle and then translates by its
        /// direction vector. It applies that matrix in place to every region outline and to the
        /// layer and span polylines, and returns it. When the member belongs to a parent span with
        /// a Member1DAttribute, the angle and offset are corrected from that span.
        /// </summary>
        private static void RotateRegionsToMatrix(IDRModel2D model, IMember1DParam beam, ref List<SortedRegions> regions, ref PolyLine2D layerRectList, ref PolyLine2D spanLine2D, out Matrix rectTransform)
        {
            #region directions and lengths
            Vector dmsPSlab = new Vector(beam.Direction.X, beam.Direction.Y);
            double rotationAngle = beam.RotationAngle;

            #endregion

            #region points

            var parentMember = beam.ParentMember;
            if (parentMember != null)
            {
                Model2DGroup spanGroup = model.Values.Groups.FirstOrDefault(p => p.ParentMember == parentMember);

                if (spanGroup != null)
                {
                    Member1DAttribute attSpan = spanGroup.GetAttribute<Member1DAttribute>();
                    if (attSpan != null)
                    {
                        // Atan2(M12, M11) reads the rotation of the parent transform in radians; a
                        // transform rotated by 90° gives π/2. Subtracting it makes the rotation
                        // relative to the span.
                        double angle1 = Math.Atan2(attSpan.Transform.M12, attSpan.Transform.M11);
                        rotationAngle -= angle1;

                        List<IRegion2D> walls = spanGroup.Elements.OfType<Wall2D>().Select(p => (IRegion2D)p).ToList();
                        // Without a span line, the bounding rectangle of the group's walls, taken
                        // in the span's frame, is used in its place.
                        IPolyLine2D spanRelated = (attSpan.SpanLine2D != null ? attSpan.SpanLine2D.Outline : CreateBoundaryPolyLine(walls, attSpan.Transform));

                        if (spanRelated != null)
                        {
                            Point spanStart = spanRelated.GetVertices().ClosestVertex(beam.StartPoint, attSpan.Transform); //the one closest to the slab's start point

                            Matrix tmpMat2 = new Matrix();
                            // WPF Matrix.Rotate takes degrees, hence the conversion; for example,
                            // π/2 becomes 90.
                            tmpMat2.Rotate(rotationAngle * 180.0 / Math.PI);

                            var intersections = regions.SelectMany(p => p.Regions).ToList();
                            // The identity matrix gives the axis-aligned bounding box of all
                            // regions before they are rotated.
                            PolyLine2D rectRefresh = CreateBoundaryPolyLine(intersections, new Matrix());
                            if (rectRefresh != null)
                            {
                                Matrix matShort = new Matrix();
                                matShort.Rotate(-angle1 * 180.0 / Math.PI);

                                dmsPSlab = matShort.Transform(dmsPSlab);
                                rectRefresh = rectRefresh.Transform(ref tmpMat2);

                                Point closestPoint = rectRefresh.GetVertices().ClosestVertex(beam.EndPoint, tmpMat2);
                                // Shifts the translation so that the rotated box vertex nearest
                                // the member end lands on the span vertex nearest the member
                                // start.
                                dmsPSlab = dmsPSlab + (spanStart - closestPoint);
                            }
                        }
                    }
                }
            }
            #endregion

            rectTransform = new Matrix();
            rectTransform.Rotate(rotationAngle * 180.0 / Math.PI);
            rectTransform.Translate(dmsPSlab.X, dmsPSlab.Y);

            // TranslatePrepend applies the shift of minus the length along local X before the
            // rotation and translation, so the regions are measured from the other end of the
            // member.
            if (beam.SlabOrientation == OrientationType.Opposite) //correction if slab orientation is changed
            {
                rectTransform.TranslatePrepend(-beam.Length, 0);
            }

            foreach (SortedRegions sortReg in regions)
            {
                foreach (IRegion2D reg in sortReg.Regions)
                {
                    // The outline is replaced on the region object itself, so the caller's lists
                    // hold the moved geometry.
                    PolyLine2D roi = reg.Outline.Transform(ref rectTransform);
                    reg.Outline = roi;
                }
            }
            layerRectList = layerRectList.Transform(ref rectTransform);
            spanLine2D = spanLine2D.Transform(ref rectTransform);

        }

        /// <summary>
        /// Splits the member length into equal elements. There is one element when SpanHasDiff is
        /// false; otherwise the PartCount setting is used, with zero treated as 5. For example, a
        /// length of 10 with 5 parts gives [0,2], [2,4] and so on up to [8,10].
        /// </summary>
        private static List<Member1DElement> BuildMemberElements(IDRModel2D model, List<ComponentPoints> ownElementPoints, List<ComponentPoints> otherElementPoints, IMember1DParam beam, List<Type> exteriorWallTypes)
        {
            int numberPart = 1;
            if (SpanHasDiff(ownElementPoints, otherElementPoints))
            {
                numberPart = model.Settings.PartCount;
                if (numberPart == 0) numberPart = 5;
            }

            List<Member1DElement> beamElements = new List<Member1DElement>();
            double beamDivLength = beam.Length / numberPart;
            for (int i = 0; i < numberPart; i++)
            {
                double iStart = (beamDivLength * i);
                double iEnd = (beamDivLength * (i + 1));
                beamElements.Add(new Member1DElement()
                {
                    Start = iStart,
                    End = iEnd,
                });
            }
            return beamElements;
        }

        internal static double GetComponentSpan(List<ComponentPoints> ownPoints)
        {
            // Gives the width in X covered by all points of all components. For example, X values
            // 1 and 4 in one component and 2 and 7 in another give 7 − 1 = 6. An empty list, or a
            // component without points, makes Min throw.
            var minLength = ownPoints.Min(p => p.Points.Min(n => n.X));
            var maxLength = ownPoints.Max(p => p.Points.Max(n => n.X));
            return Math.Abs(maxLength - minLength);
        }

        /// <summary>
        /// Returns the closed rectangle bounding all regions, measured in the frame that
        /// regionMatrix defines. The regions are mapped by its inverse, their bounding boxes are
        /// united, and the rectangle is mapped back. The default matrix is identity, which gives
        /// the axis-aligned box. Null or empty input gives null, and a non-invertible matrix makes
        /// Invert throw.
        /// </summary>
        internal static PolyLine2D CreateBoundaryPolyLine(List<IRegion2D> intersections, Matrix regionMatrix = new Matrix())
        {
            if (intersections != null && intersections.Count > 0)
            {
                Matrix rectTransform = new Matrix();
                rectTransform.Append(regionMatrix);
                rectTransform.Invert();
                IRegion2D intersection = intersections[0].Transform(ref rectTransform);
                Rect totalRectangle = intersection.Outline.GetBoundingBox();
                Point minPt = totalRectangle.TopLeft;
                totalRectangle = intersection.Outline.GetBoundingBox();
                Point maxPt = totalRectangle.BottomRight;
                // The rectangle starts as the first region's box; the loop then unions every
                // region's box, including the first one again.
                Rect minMaxRect = new Rect(minPt, maxPt);

                foreach (IRegion2D intersectionTemp in intersections)
                {
                    intersection = intersectionTemp.Transform(ref rectTransform);
                    minMaxRect.Union(intersection.Outline.GetBoundingBox());
                }

                // The rectangle is traced from BottomLeft and closed back at BottomLeft, using
                // four segments.
                PolyLine2D polyTransient = new PolyLine2D { StartPoint = (Vector)minMaxRect.BottomLeft };
                polyTransient.Segments.Add(new LineSegment2D(minMaxRect.BottomRight));
                polyTransient.Segments.Add(new LineSegment2D(minMaxRect.TopRight));
                polyTransient.Segments.Add(new LineSegment2D(minMaxRect.TopLeft));
                polyTransient.Segments.Add(new LineSegment2D(minMaxRect.BottomLeft));
                return polyTransient.Transform(ref regionMatrix);
            }
            return null;
        }
    }
}
