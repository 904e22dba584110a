/*
 * Builds the 2D polygons that place a single reinforcement bar in the model's plane. It works from
 * one of several inputs: a point patch, 3D segments mapped through the model's inverse matrix, two
 * points, a member part edge, an opening edge, a 2D polyline or several edges.
 * GetSingleBarInputPolygon2D picks a path by shape type and then by line type. It wraps a single
 * polygon in a list or passes on the list built by the edge helpers, and turns a missing or empty
 * result into null. GetPartEdgePolygons takes edge polygons from GetPolygonsFromPolylineSegments
 * or GetDoublePartEdgeShape and shifts them along the edge normal. The sign of that shift comes
 * from the edge's Z location and the winding of the part's edge curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign
{
    public static partial class Reinforcement3DHelper
    {
        /// <summary>
        /// Returns null instead of an empty list, so callers only need a null check; an unknown
        /// line type throws, and an unknown shape type throws NotSupportedException.
        /// </summary>
        public static IList<IPolygon2D> GetSingleBarInputPolygon2D(IDRModel3D model, ISingleReinfBarParam barParam, double concreteCover, double sideConcreteCover, bool isSelected, double addEdgeCover, List<Type> nonComfList)
        {
            // Each path sets only one of these: single-polygon paths fill nonCorrectedShape, while
            // edge-based paths fill reinforcementShape with a ready list.
            IPolygon2D nonCorrectedShape = null;
            IList<IPolygon2D> reinforcementShape = null;

            switch (barParam.TypeShape)
            {
                case TypeShapeInput.GeometryPointPatch:
                    nonCorrectedShape = barParam.GetPointGeometry().GetInPolygon2D();
                    break;
                case TypeShapeInput.Geometry3D:
                    var ploly = barParam.GetGeometry().GetSegments3D();
                    if (ploly != null)
                    {
                        // When the bar has no position input, the offset is the origin, so the
                        // mapped segment points are used unshifted.
                        var matrix = Member2DHelper.GetModelInverseMatrix();
                        Point position = (barParam.PositionBarInput == null) ? new Point() : model.GetPointFromInputPoint(barParam.PositionBarInput.StartPoint);
                        nonCorrectedShape = new Polygon2D();
                        Point lastPoint = new Point();
                        Point point1 = new Point();
                        // The enumerator is walked by hand, and the finally block disposes it even
                        // if a point operation throws.
                        var reinfGeometry = ploly.Segments.GetEnumerator();
                        try
                        {
                            while (reinfGeometry.MoveNext())
                            {
                                var segm = reinfGeometry.Current;
                                var modSegmentPoint = matrix * (segm.StartPointFromSegment());
                                point1.ReplacePoint(modSegmentPoint.X + position.X, modSegmentPoint.Y + position.Y);
                                // The start point is added only for the first segment or when it
                                // differs from the previous end point, so joined segments A→B, B→C
                                // give A, B, C rather than A, B, B, C.
                                if (nonCorrectedShape.Count == 0 || !(lastPoint - point1).Length.PracticallyEqual(0))
                                {
                                    ((IPolygon2D)nonCorrectedShape).Add(point1);
                                }
                                // Each segment's end point is always added and kept as lastPoint
                                // for the joint test on the next segment.
                                var finishPoint = matrix * segm.EndPointFromSegment();
                                lastPoint = new Point(finishPoint.X + position.X, finishPoint.Y + position.Y);
                                ((IPolygon2D)nonCorrectedShape).Add(lastPoint);
                            }
                        }
                        finally
                        {
                            reinfGeometry?.Dispose();
                        }
                    }
                    break;
                case TypeShapeInput.InWallPlane:
                    switch (barParam.LineReinfType)
                    {
                        case LineReinfTypeInput.TwoPoints:
                            if (barParam.PositionBarInput != null)
                                nonCorrectedShape = GetReinfShapeByTwoPoints(model, barParam.PositionBarInput);
                            break;
                        case LineReinfTypeInput.OnEdge:
                            var memberPart = barParam.EdgeBarInput.MemberPart;
                            if (memberPart != null)
                            {
                                // A part-edge-to-segment request first fetches the whole-length
                                // edge; the range is trimmed from that shape below.
                                TypeEdgePosition edgetype = barParam.EdgeBarInput.EdgeType == TypeEdgePosition.PartEdgeToSegment ? TypeEdgePosition.WholeLength : barParam.EdgeBarInput.EdgeType; 
                                reinforcementShape = GetPartEdgePolygons(model, barParam, edgetype, concreteCover, addEdgeCover, isSelected);
                                if (barParam.EdgeBarInput.EdgeType == TypeEdgePosition.PartEdgeToSegment && reinforcementShape != null)
                                {
                                    // For a whole-to-distance range given by value, the break
                                    // leaves the whole-length shape untrimmed.
                                    if (barParam.EdgeBarInput.RangeType == TypeEdgePositionInputParam.WholeToDist && barParam.EdgeBarInput.TypeRangeData == TypeRangeInputParam.ByValue)
                                        break;
                                    // Trims the edge polygons to the range from ValueFrom to
                                    // ValueTo, read according to the range type and data type,
                                    // using the concrete cover.
                                    reinforcementShape = ReinforcementHelper.GetInEdgeCorrectedShape(model, concreteCover, reinforcementShape, barParam.EdgeBarInput.RangeType, barParam.EdgeBarInput.ValueFrom, barParam.EdgeBarInput.TypeRangeData, barParam.EdgeBarInput.ValueTo, (IntersectionType)1);
                                }
                            }
                            else
                            {
                                // With no member part, the edge is taken from an opening; if the
                                // opening or its bar line cannot be resolved, the shape stays null
                                // and the method returns null.
                                var openingParam = barParam.EdgeBarInput.GetOpeningParam();
                                if (openingParam != null)
                                {
                                    var openingLine = model.GetOpeningBarLinePolyLine(openingParam);
                                    if (openingLine != null)
                                        nonCorrectedShape = ReinforcementHelper.GetOpeningInPlaneShape(openingLine, barParam.EdgeBarInput.EdgeIndex, concreteCover, barParam.WallThicknessInput, barParam.AddCover);
                                }
                            }
                            break;
                        case LineReinfTypeInput.PolyLine2D:
                            var polyline2dData = barParam.ReinfBarPolyline2D;
                            // A null polyline or one with no points skips this path and leaves the
                            // shape null.
                            if (polyline2dData?.GetPointsList().Count > 0)
                            {
                                var line2D = polyline2dData.GetPolyLine2D(false);
                                // The bar's start point, or the origin when there is no position
                                // input, is passed to GetInverseTranslated to place the polyline
                                // in the model.
                                Point point = (barParam.PositionBarInput == null) ? new Point() : model.GetPointFromInputPoint(barParam.PositionBarInput.StartPoint);
                                var line2DWithInput = line2D?.GetInverseTranslated(new Vector(point.X, point.Y), true);
                                nonCorrectedShape = line2DWithInput?.GetPolygon2D(5);
                                if (nonCorrectedShape != null)
                                {
                                    // The model's correction is applied to the polygon alone; it
                                    // is used only when it yields exactly one polygon, otherwise
                                    // the uncorrected polygon is kept.
                                    var nonComfListShapes = model.CorrectReinforcementShape(new List<IPolygon2D>() { nonCorrectedShape }, nonComfList, barParam.WallThicknessInput, barParam.ReinfMaterialType(), barParam.HigherDiaVelueInput(), true);
                                    nonCorrectedShape = (nonComfListShapes != null && nonComfListShapes.Count == 1) ? nonComfListShapes.FirstOrDefault() : nonCorrectedShape;
                                }

                            }

                            break;
                        case LineReinfTypeInput.OnMoreEdges:
                            var multiPart = barParam.GetBarMultipleEdgesInPoint();
                            // Missed edges are passed on only when their calculation is enabled;
                            // otherwise null tells the helper to ignore them.
                            var missedParts = (barParam.TypeMissedEdgesCalculation == TypeMissedEdgesCalculation.NotCalculate) ? null : multiPart.BarMissedEdges;
                            reinforcementShape = GetInEdgeReinforcementByMultiEdges(model, multiPart.PartData, multiPart.Count, multiPart.Edges, multiPart.Orientations, concreteCover, sideConcreteCover, barParam.WallThicknessInput, addEdgeCover, nonComfList, missedParts, multiPart.DistanceType, multiPart.DistanceValue, barParam.ReinfMaterialType(), barParam.HigherDiaVelueInput());
                            break;
                        default:
                            throw new Exception(GeneralHelper.CrossInfo(NMJVMB.JEZJIFFWID.XOCGBTSPNH));
                    }

                    break;
                default:
                    throw new NotSupportedException();
            }

            // A single polygon replaces any list, so both kinds of result reach the caller in the
            // same form.
            if (nonCorrectedShape != null)
            {
                List<IPolygon2D> singleShaplist = new List<IPolygon2D>();
                singleShaplist.Add(nonCorrectedShape);
                reinforcementShape = singleShaplist;
            }

            return (reinforcementShape != null && reinforcementShape.Count > 0) ? reinforcementShape : null;
        }

        /// <summary>
        /// Gives a two-point segment in model coordinates, or null when the input is null or both
        /// points practically coincide, so no zero-length bar is produced.
        /// </summary>
        public static IPolygon2D GetReinfShapeByTwoPoints(IDRModel3D model, ILine2DInputParam data)
        {
            if (data == null)
                return null;
            
            Polygon2D shape = new Polygon2D();
            shape.Add(model.GetPointFromInputPoint(((ISegmentInputParam3D) data).StartPoint));
            shape.Add(model.GetPointFromInputPoint(((ISegmentInputParam3D) data).EndPoint));
            return (shape[0] - shape[1]).Length.PracticallyEqual(0) ? null : (IPolygon2D) shape;
        }

        /// <summary>
        /// Produces the polygons of a bar on a member part edge, pushed off the edge by the
        /// concrete cover plus half the wall thickness; null if the part or its edge geometry is
        /// missing.
        /// </summary>
        private static IList<IPolygon2D> GetPartEdgePolygons(
          IDRModel3D doc,
          ISingleReinfBarParam param,
          TypeEdgePosition positionEdgeType,
          double concreteCover,
          double addEdgeCover,
          bool isSelected)
        {
            MemberPart memberPart = param.EdgeBarInput.MemberPart;
            if (memberPart == null)
                return null;
            // Part-edge-to-segment requests and selected bars use the polyline-segment geometry;
            // all others use the double edge shape. Both get zero start, end and side offsets.
            IList<IPolygon2D> reinforcementShape = param.EdgeBarInput.EdgeType == TypeEdgePosition.PartEdgeToSegment | isSelected ? GetPolygonsFromPolylineSegments(doc, memberPart, param.EdgeBarInput.EdgeIndex, param.EdgeBarInput.EdgeOrientation, positionEdgeType, param.EdgeBarInput.StartSideDistanceInput, param.EdgeBarInput.EndSideDistanceInput, 0.0, 0.0, 0.0, addEdgeCover) : GetDoublePartEdgeShape(doc, memberPart, param.EdgeBarInput.EdgeIndex, param.EdgeBarInput.EdgeOrientation, positionEdgeType, param.EdgeBarInput.StartSideDistanceInput, param.EdgeBarInput.EndSideDistanceInput, 0.0, 0.0, 0.0, addEdgeCover);
            if (reinforcementShape != null)
            {
                MemberPartEdgeData edgeData = doc.CreateMemberPartEdgeData(memberPart.CreateMemberEdgeID(), param.EdgeBarInput.EdgeIndex, true);
                if (edgeData != null)
                {
                    // The sign starts at -1 when both the NegativeZ and PositiveZ masked location
                    // values are at most Center, and at +1 otherwise.
                    double sign = (edgeData.Location & EdgeRegionPositionType.NegativeZ) <= EdgeRegionPositionType.Center && (edgeData.Location & EdgeRegionPositionType.PositiveZ) <= EdgeRegionPositionType.Center ? -1d : 1d;
                    var line2D = doc.CreateMemberPartEdgeCurve(memberPart.CreateMemberEdgeID());
                    if (line2D != null)
                    {
                        var polygon2D = line2D.GetPolygon2D(5.0);
                        // An edge curve with fewer than three points discards the whole result
                        // instead of returning unshifted polygons.
                        if (polygon2D == null || polygon2D.Count < 3)
                            return null;
                        // A closing point equal to the first is dropped so the winding test sees
                        // each vertex once.
                        if ((polygon2D.FirstOrDefault() - polygon2D.LastOrDefault()).Length.PracticallyEqual(0))
                            polygon2D.RemoveAt(polygon2D.Count - 1);
                        // A clockwise curve flips the sign, so the shift keeps the same side
                        // relative to the part whichever way its outline was drawn; without a
                        // curve, the sign rests on the Z location alone.
                        sign = polygon2D.ToArray().IsClockwise() ? -sign : sign;
                    }
                    Vector outVector = edgeData.CalculateEdgeNormalVector();
                    // The normal is normalized so the shift equals the distance given: for
                    // example, cover 30 and wall thickness 20 move the polygons by 30 + 20 / 2 =
                    // 40 along sign × normal.
                    outVector.Normalize();
                    reinforcementShape = ReinforcementHelper.GetInEdgeReinforcementByMemberPart(reinforcementShape, (sign * outVector), (concreteCover + param.WallThicknessInput / 2.0));
                }
            }

            return reinforcementShape;
        }

        /// <summary>
        /// Returns the polygons of one edge segment of the part's edge curve, falling back to the
        /// double edge shape when the curve is missing or edgeIndex is past its last segment.
        /// </summary>
        internal static IList<IPolygon2D> GetPolygonsFromPolylineSegments(
          IDRModel3D doc,
          MemberPart memberPart,
          int edgeIndex,
          EdgeOrientationType edgeOrientation,
          TypeEdgePosition positionEdgeType,
          double startSideDistance,
          double endSideDistance,
          double startOffset,
          double endOffset,
          double sideOffset,
          double addEdgeCover)
        {
            // If the part's edge geometry cannot be created, no fallback is tried and the result
            // is null.
            if (CreateMemberPartEdgesGeometry(memberPart) == null)
                return null;
            var polyLine2D = doc.CreateMemberPartEdgeCurve(memberPart.CreateMemberEdgeID());
            if (polyLine2D != null)
            {
                if (edgeIndex < polyLine2D.Segments.Count)
                    return GetPolygonsFromPolylineSegments(doc, polyLine2D, memberPart.CreateMemberEdgeID(), edgeIndex, edgeOrientation, positionEdgeType, startSideDistance, endSideDistance, startOffset, endOffset, sideOffset, addEdgeCover);
            }

            // Reached when the edge curve is null or the index is out of range; all offsets and
            // cover values are passed through unchanged.
            return GetDoublePartEdgeShape(doc, memberPart, edgeIndex, edgeOrientation, positionEdgeType, startSideDistance, endSideDistance, startOffset, endOffset, sideOffset, addEdgeCover);
        }
    }
}
