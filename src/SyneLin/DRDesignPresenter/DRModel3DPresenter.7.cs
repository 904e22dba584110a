/*
 * Builds the point sets that draw a line load's marker in the 3D scene, keyed first by marker name
 * and then by an integer index. The load parameters are looked up by case id, and the drawing
 * height is raised by the top surface of the marker's column. A polyline load takes its points
 * from the polyline's segments and may add relative input points at its ends. A linear load asks
 * GetInsertionPointForLines for anchor, start and end points and orders them by edge type and
 * orientation. A near-zero offset replaces the line with one vertical pair, and the final fixed
 * pair is also stored as the load axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using CI.BasicTypes;
using CI.Common;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.ServiceTypes;
using CI.DataModel;
using CI.GraphicModel;
using CI.ResultsStorage;
using CI.Presenter;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        /// <summary>
        /// Returns null when the case has no parameters or no marker, when the linear insertion
        /// points can't be found, or when nothing was stored. Otherwise it returns up to three
        /// entries, under RelativeInputPoint, LineLoad and LineLoadAxis.
        /// </summary>
        private static IDictionary<string, IDictionary<int, IList<Point3D>>> CreateLineLoadMarker(
            IDRModel3D drModel, int lineLoadCaseId)
        {
            ILineLoadParam lineLoad = drModel.BasicData.GetLineLoadParam(lineLoadCaseId);
            if (lineLoad == null || lineLoad.LineLoadMarker == null)
            {
                return null;
            }

            // pointFix carries the last line pair built, and that pair is reused at the end as the
            // axis marker.
            IList<Point3D> pointFix = null;
            var pointDict = new Dictionary<int, IList<Point3D>>() { { 0, pointFix } };
            var dictList = new Dictionary<string, IDictionary<int, IList<Point3D>>>();

            var Top = CalcHelperSurface.GetTopSurfaceOfColumn(drModel, lineLoad.LineLoadMarker);
            // Horizontal marker points sit at the load's own OffsetZ plus the column top. For
            // example, OffsetZ 0.2 on a top at 3.0 draws them at Z 3.2.
            var offsetZ = lineLoad.OffsetZ + Top;
            var pointAnch = new System.Windows.Point();
            var pointStart = new System.Windows.Point();
            var pointEnd = new System.Windows.Point();

            switch (lineLoad.TypeGeneration)
            {
                case TypeLinePosition.Polyline:
                    IPolyLine3D polyline = PresentLineLoadCaseHelper.GetPolyLine(drModel, lineLoad, false);
                    if (polyline != null)
                    {
                        if (polyline.Count > 0)
                        {
                            // Points are built only for a polyline whose total length is not zero
                            // within 1e-06. A zero-length polyline adds nothing here, so the method
                            // returns null unless another marker was stored.
                            if (!MathHelper.AreEqual(polyline.Length, 0.0, 1e-06))
                            {
                                // pointFix is rebuilt on every pass, so after the loop it holds
                                // the pair from the last segment.
                                foreach (ISegment3D segment in polyline.Segments)
                                {
                                    pointFix = new List<Point3D>();
                                    pointFix.Add(segment.StartPoint as Point3D);
                                    // The second point is always the end of the last segment, so
                                    // each pair spans from its segment's start to the end of the
                                    // whole polyline.
                                    pointFix.Add(polyline.Segments.LastOrDefault().EndPoint as Point3D);
                                    if (lineLoad.RelativeInputPoint != null)
                                    {
                                        // Keys are renumbered from 0 across both lookups and the
                                        // returned keys are dropped. Two start entries and one end
                                        // entry become keys 0, 1 and 2.
                                        int index = -1;
                                        pointDict = new Dictionary<int, IList<Point3D>>();
                                        IDictionary<int, IList<Point3D>> startPoints = GetRelativeInputPoints(
                                            drModel, segment.StartPoint as Point3D,
                                            lineLoad.RelativeInputPoint.StartParam);
                                        if (startPoints != null)
                                        {
                                            foreach (var item in startPoints)
                                            {
                                                pointDict.Add(++index, item.Value);
                                            }
                                        }
                                        IDictionary<int, IList<Point3D>> endPoints = GetRelativeInputPoints(
                                            drModel, polyline.Segments.LastOrDefault().EndPoint as Point3D,
                                            lineLoad.RelativeInputPoint.EndParam);
                                        if (endPoints != null)
                                        {
                                            foreach (var item in endPoints)
                                            {
                                                pointDict.Add(++index, item.Value);
                                            }
                                        }
                                        // Because of the key check, only the first segment that
                                        // yields relative points is kept under RelativeInputPoint.
                                        if (pointDict.Count > 0 && !dictList.ContainsKey(DRMarkerNames.RelativeInputPoint))
                                        {
                                            dictList.Add(DRMarkerNames.RelativeInputPoint, pointDict);
                                        }
                                    }

                                    // The line pair starts out under key 0 and is replaced below
                                    // when the offset counts as zero.
                                    pointDict = new Dictionary<int, IList<Point3D>>() { { 0, pointFix } };

                                    //Singlular Point
                                    if (MathHelper.AreEqual(lineLoad.Offset, 0.0, 0.001))
                                    {
                                        // An offset within 0.001 of zero draws one vertical line
                                        // at the segment end instead of the horizontal pair.
                                        pointDict.Clear();
                                        // The bottom uses the raw OffsetZ without the column top,
                                        // while the top takes the Z value from the marker's
                                        // Height.
                                        Point3D pointBottom = new Point3D()
                                        {
                                            X = segment.EndPoint.X,
                                            Z = lineLoad.OffsetZ,
                                            Y = segment.EndPoint.Y
                                        };
                                        Point3D pointTop = new Point3D()
                                        {
                                            X = segment.EndPoint.X,
                                            Z = (lineLoad.LineLoadMarker as SweptSolid3DConstant).Height,
                                            Y = segment.EndPoint.Y
                                        };
                                        var pointList = new List<Point3D>();
                                        pointList.Add(pointBottom);
                                        pointList.Add(pointTop);
                                        // pointDict was just cleared, so Count + 1 puts this
                                        // single entry under key 1, not 0.
                                        pointDict.Add(pointDict.Count + 1, pointList);
                                    }

                                    // Only the first segment's dictionary is stored under
                                    // LineLoad, because later passes find the key already present.
                                    if (!dictList.ContainsKey(DRMarkerNames.LineLoad))
                                    {
                                        dictList.Add(DRMarkerNames.LineLoad, pointDict);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case TypeLinePosition.Linear:
                    bool isLinear = true;
                    // The insertion point is computed at the offset plus OffsetOrigin along the
                    // marker's length. If that fails, the method returns null with nothing built.
                    if (!GetInsertionPointForLines(
                        drModel,
                        lineLoad.Offset + lineLoad.OffsetOrigin, lineLoad.LineLoadMarker.Length,
                        lineLoad.LineLoadPosition, isLinear, lineLoad.EdgeOrientation,
                        out pointAnch, out pointStart, out pointEnd))
                    {
                        return null;
                    }
                    // The first point comes from the anchor and the second from the start point.
                    Point3D pointL = CreatePointZ(pointAnch, offsetZ);
                    Point3D pointL1 = CreatePointZ(pointStart, offsetZ);
                    // All three points share the raised height offsetZ.
                    Point3D pointL2 = CreatePointZ(pointEnd, offsetZ);

                    // A TypeEdge outside these cases leaves pointFix null. LineLoad then maps key
                    // 0 to null and no axis is stored.
                    switch (lineLoad.TypeEdge)
                    {
                        case TypeEdgePosition.Middle:
                            var pointMF = new List<Point3D>();
                            pointMF.Add(pointL);
                            pointMF.Add(pointL1);
                            pointFix = pointMF;
                            break;
                        case TypeEdgePosition.Paneoff:
                        case TypeEdgePosition.Inset:
                            // Inset uses the same anchor-to-start pair as Middle.
                            if (lineLoad.TypeEdge != TypeEdgePosition.Inset)
                            {
                                // For Paneoff, the edge orientation decides the direction.
                                // Counterclockwise runs from the anchor to the end, and the other
                                // orientation runs from the end back to the start point.
                                if (lineLoad.EdgeOrientation == EdgeOrientationType.Counterclockwise)
                                {
                                    var pointEF = new List<Point3D>();
                                    pointEF.Add(pointL);
                                    pointEF.Add(pointL2);
                                    pointFix = pointEF;
                                }
                                else
                                {
                                    var pointEF = new List<Point3D>();
                                    pointEF.Add(pointL2);
                                    pointEF.Add(pointL1);
                                    pointFix = pointEF;
                                }
                            }
                            else
                            {
                                var pointDF = new List<Point3D>();
                                pointDF.Add(pointL);
                                pointDF.Add(pointL1);
                                pointFix = pointDF;
                            }
                            // When both Offset and OffsetOrigin are nonzero, a second lookup at
                            // Offset alone, without OffsetOrigin, gives a middle point.
                            if (!MathHelper.IsZero(lineLoad.Offset))
                            {
                                if (!MathHelper.IsZero(lineLoad.OffsetOrigin))
                                {
                                    System.Windows.Point pointOrigin = new System.Windows.Point();
                                    // This call also overwrites pointAnch and pointStart, but the
                                    // points drawn from them were already built above. If the call
                                    // fails, pointFix keeps its two points.
                                    if (GetInsertionPointForLines(
                                        drModel,
                                        lineLoad.Offset, lineLoad.LineLoadMarker.Length,
                                        lineLoad.LineLoadPosition, isLinear, lineLoad.EdgeOrientation,
                                        out pointAnch, out pointStart, out pointOrigin))
                                    {
                                        Point3D pointO = CreatePointZ(pointOrigin, offsetZ);
                                        // Index 1 places the origin point between the pair's two
                                        // points, which turns the marker into a three-point line.
                                        pointFix.Insert(1, pointO);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    pointDict = new Dictionary<int, IList<Point3D>>() { { 0, pointFix } };

                    //Singlular Point
                    if (MathHelper.AreEqual(lineLoad.Offset, 0.0, 0.001))
                    {
                        pointDict.Clear();
                        Point3D pointNew = new Point3D()
                        {
                            X = pointL2.X,
                            Z = lineLoad.OffsetZ,
                            Y = pointL2.Y
                        };
                        Point3D pointNewTop = new Point3D()
                        {
                            X = pointL2.X,
                            Z = (lineLoad.LineLoadMarker as SweptSolid3DConstant).Height,
                            Y = pointL2.Y
                        };
                        var pointList = new List<Point3D>();
                        pointList.Add(pointNew);
                        pointList.Add(pointNewTop);
                        pointDict.Add(pointDict.Count + 1, pointList);
                    }

                    // dictList is still empty in this branch, so this Add can't meet an existing
                    // key.
                    dictList.Add(DRMarkerNames.LineLoad, pointDict);
                    break;
                default:
                    break;
            }

            // pointFix is the value left by whichever branch ran, which for a polyline is the last
            // segment's pair. A null or empty pointFix adds no axis.
            if (pointFix != null)
            {
                if (pointFix.Count > 0)
                {
                    // The axis is stored under key 0 even when the LineLoad entry was switched to
                    // the vertical pair.
                    var pointAxis = new Dictionary<int, IList<Point3D>>() { { 0, pointFix } };
                    dictList.Add(DRMarkerNames.LineLoadAxis, pointAxis);
                }
            }

            // Returning null rather than an empty dictionary tells the caller that there is no
            // marker to draw.
            if (dictList.Count <= 0)
            {
                return null;
            }
            return dictList;
        }
    }
}
