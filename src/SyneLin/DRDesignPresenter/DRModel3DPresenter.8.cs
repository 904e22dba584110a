/*
 * Builds 3D point lists for drawing the reinforcement of a 3D model and turns relative input
 * parameters into points. GetBarOutlinePoints finds the bar group and the first bar with the given
 * id. It takes the group's 2D bar polylines by layer, keeps their end points, extends them
 * according to the edge settings and lifts every 2D point to 3D with one length taken from the
 * distance parameter. It returns a map keyed by layer, or null whenever a lookup fails or nothing
 * was built. GetRelativeInputPoints builds a reference matrix and origin and hands them to
 * Set3DPolyLinesOfReif.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presenter;
using CI.Presentation2D;
using CI.GraphicModel;
using CI.DataModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using CI.SceneDrw2D;
using CI.ServiceTypes.Common;
using CI.ServicesPresentTypes;
using CI.VelsadexAdapter;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        /// <summary>
        /// Calcola la 3D polyline del reinf
        /// </summary>
        private static IDictionary<string, IDictionary<int, IList<Point3D>>> GetBarOutlinePoints( IDRModel3D model, int reinfPos, int direction, bool isStaffa)
        {
            // The group and the bars are both looked up by reinfPos: the group through
            // GetBYReinfPos, the bars by matching Id.
            var grp = model.ReinforcementBarsGroups.GetBYReinfPos(reinfPos);
            var reifs = model.ReinforcementBarsGroups.AllReinforcementBars.Where(r => r.Id == reinfPos);

            // Only the first bar with that id is used; its attributes later supply the spacings.
            var reif = reifs != null && reifs.Any() ? reifs.FirstOrDefault() : null;

            // Any missing piece ends the method with null before anything is built.
            if (grp == null || grp.GroupReinfBarsParam == null || reifs == null || reif == null)
            {
                return null;
            }

            IList<Point3D> extraLine = null;

            var dic = new Dictionary<string, IDictionary<int, IList<Point3D>>>();

            // Only the Line shape can produce geometry. Single and Multiple leave dic empty, so
            // the method returns null at the end, and any other shape throws
            // NotSupportedException.
            switch (grp.GroupReinfBarsParam.TypeShape)
            {
                case TypeShapeInput.Single:
                case TypeShapeInput.Multiple:
                    break;
                case TypeShapeInput.Line:
                    {
                        var lineOnEdge = grp.GroupReinfBarsParam.LineOnEdgeInputParam;

                        // Only Triple adds entries. Line, Double, Stirrup and MultiStirrup leave
                        // dic empty and end as null, and an unknown value throws.
                        switch (grp.GroupReinfBarsParam.LinesOnEdgeTypeShape)
                        {
                            case LineReinfTypeInput.Line:
                                break;
                            case LineReinfTypeInput.Double:
                                break;
                            case LineReinfTypeInput.Stirrup:
                                break;
                            case LineReinfTypeInput.MultiStirrup:
                                break;
                            case LineReinfTypeInput.Triple:
                                // A missing edge parameter only leaves the result empty, while a
                                // missing distance parameter returns null at once; both give the
                                // caller null.
                                if (lineOnEdge == null)
                                {
                                    break; //  break esce dallo switch in cui si è dentro
                                }
                                if (lineOnEdge.DistancePointParam == null)
                                {
                                    return null;
                                }

                                var lByFixedPoint = Global.Get3DLength(model, lineOnEdge.DistancePointParam);
                                // Both lengths are the same value, and every 3D point below is
                                // made from a 2D point plus this one length through ToPoint.
                                var lByAnglePoint = 0d + lByFixedPoint;

                                Point p1; Point p2; Point p3;
                                // The call must succeed. Its p1 and p2 are used only by the
                                // FromAxis branches, which project them onto the bar line.
                                if (!FindIntersectPoint(model, 0d, lineOnEdge.DistancePointParam.FixedPoint, lineOnEdge.Edge, true, EdgeOrientationType.Inner, out p1, out p2, out p3))
                                {
                                    return null;
                                }

                                var attrList = reif.GetAttributesOfType<Reinforcement3DAttr>();
                                var attr = attrList != null ? attrList.FirstOrDefault() : null;

                                // When the bar has no Reinforcement3DAttr, both spacings fall back
                                // to 0.02.
                                var spacY = attr != null ? attr.SpacingY : 0.02;
                                var spacZ = attr != null ? attr.SpacingZ : 0.02;

                                // A null result breaks out of the switch, so dic stays empty and
                                // the method returns null.
                                var barPaths2 = Global.Get2DReinForcementPolylinesByLayers(model, grp, spacY, spacZ, true);

                                if (barPaths2 == null)
                                {
                                    break;
                                }

                                // The first layer gives the start and end of the main line; the
                                // last layer is used only for the BarEnd1 line built further down.
                                var kVp1 = barPaths2.FirstOrDefault();
                                var kVp2 = barPaths2.LastOrDefault();

                                var pLine2D = kVp1.Value != null ? kVp1.Value.FirstOrDefault() : null;
                                var pLine2D2 = kVp2.Value != null ? kVp2.Value.LastOrDefault() : null;

                                // pLine2D2 needs at least one segment because its last segment's
                                // end point is read for BarEnd1.
                                if (pLine2D == null || pLine2D2 == null || pLine2D2.Segments.Count <= 0)
                                {
                                    break;
                                }

                                IdaComPoint2D pS1 = pLine2D.StartPoint;
                                // pS1 is the start of the first polyline in the first layer and
                                // pS2 is the end of that layer's last polyline, so pS1→pS2 spans
                                // the whole first layer.
                                IdaComPoint2D pS2 = kVp1.Value.LastOrDefault().Segments.LastOrDefault().EndPoint;

                                // aVectore is the direction from pS1 toward pS2 and is the step
                                // direction for every extension below.
                                var aVectore = pS1.ToVector().GetDirection(pS2.ToVector());

                                var lposs = new List<Point3D>();
                                // extraLine starts as [pS1, pS2]; the edge settings insert points
                                // around these two.
                                lposs.Add(ToPoint(pS1.ToVector(), lByAnglePoint));
                                lposs.Add(ToPoint(pS2.ToVector(), lByAnglePoint));

                                extraLine = lposs;

                                var nLayerP2d = 0;

                                IdaComPoint2D layerPos = pS1 + aVectore * spacZ;
                                IdaComPoint2D lastLayerPos = pS2 - aVectore * spacZ;

                                // At Start, a BarEndReinfExtFromFaceValue of 0.05 gives pS1 +
                                // 0.05·aVectore. It goes to index 0, before pS1, unless the value
                                // is within 0.001 of zero, in which case it goes to index 1,
                                // between pS1 and pS2.
                                switch (lineOnEdge.EdgePosition)
                                {
                                    case TypeEdgePosition.Start:
                                        layerPos = pS1 + aVectore * lineOnEdge.BarEndReinfExtFromFaceValue;
                                        nLayerP2d = MathUtilities.EqualsWithTolerance(lineOnEdge.BarEndReinfExtFromFaceValue, 0, 0.001) ? 1 : 0;

                                        extraLine.Insert(nLayerP2d, ToPoint(layerPos.ToVector(), lByAnglePoint));

                                        break;
                                    case TypeEdgePosition.End:

                                        // At End, the point is pulled back from pS2 toward pS1 by
                                        // the same value and appended after pS2.
                                        lastLayerPos = pS2 - aVectore * lineOnEdge.BarEndReinfExtFromFaceValue;

                                        extraLine.Add(ToPoint(lastLayerPos.ToVector(), lByAnglePoint));

                                        break;
                                    case TypeEdgePosition.Both:
                                        // A FromFace start of 0.1 gives pS1 − 0.1·aVectore, placed
                                        // before pS1 on the line. Because the size is above the
                                        // 0.001 tolerance, it is inserted at index 1, between pS1
                                        // and pS2 in the list.
                                        if (lineOnEdge.BarEndExtTypeStart == BarEndExtendType.FromFace && !MathUtilities.IsZero(lineOnEdge.ExtSizeStart, 0.000001))
                                        {
                                            layerPos = pS1 - aVectore * lineOnEdge.ExtSizeStart;
                                            nLayerP2d = !MathUtilities.EqualsWithTolerance(lineOnEdge.ExtSizeStart, 0, 0.001) ? 1 : 0;
                                            extraLine.Insert(nLayerP2d, ToPoint(layerPos.ToVector(), lByAnglePoint));
                                        }
                                        else if (lineOnEdge.BarEndExtTypeStart == BarEndExtendType.FromAxis)
                                        {
                                            // FromAxis puts the foot of p1 on the pS1–pS2 line at
                                            // index 1, right after pS1.
                                            var px = new IdaComPoint2D(MathUtilities.ProjectPointOnLine(pS1.ToVector(), pS2.ToVector(), p1));
                                            extraLine.Insert(1, ToPoint(px.ToVector(), lByAnglePoint));
                                        }

                                        if (lineOnEdge.BarEndExtTypeEnd == BarEndExtendType.FromFace && !MathUtilities.IsZero(lineOnEdge.ExtSizeEnd, 0.000001))
                                        {
                                            // A FromFace end pushes past pS2 by ExtSizeEnd, and
                                            // the point is appended after pS2.
                                            lastLayerPos = pS2 + aVectore * lineOnEdge.ExtSizeEnd;
                                            extraLine.Add(ToPoint(lastLayerPos.ToVector(), lByAnglePoint));
                                        }
                                        else if (lineOnEdge.BarEndExtTypeEnd == BarEndExtendType.FromAxis)
                                        {
                                            // FromAxis at the end appends the foot of p2 on the
                                            // same line.
                                            var px = new IdaComPoint2D(MathUtilities.ProjectPointOnLine(pS1.ToVector(), pS2.ToVector(), p2));
                                            extraLine.Add(ToPoint(px.ToVector(), lByAnglePoint));
                                        }

                                        break;
                                }

                                // Under the Bars layer, inner key 0 holds the extended bar line
                                // and key 1 holds the short stirrup line across pS2.
                                var dicRtn = new Dictionary<int, IList<Point3D>>();
                                dicRtn.Add(0, extraLine);

                                // (aY, -aX) is the direction turned a quarter turn clockwise. The
                                // two points sit half a StirrupSpacingY on each side of pS2, so
                                // the stirrup line is centred on the bar end. Without an attr the
                                // fallback Y spacing is used.
                                var stirrupSpacY = attr != null ? attr.StirrupSpacingY : spacY;
                                var nLayerP2d2 = pS2 + Vector.Multiply(new Vector(aVectore.Y, -aVectore.X), stirrupSpacY / 2);
                                var lastLayerP2d2 = pS2 - Vector.Multiply(new Vector(aVectore.Y, -aVectore.X), stirrupSpacY / 2);

                                var lposs2 = new List<Point3D>();
                                lposs2.Add(ToPoint(lastLayerP2d2.ToVector(), lByAnglePoint));
                                lposs2.Add(ToPoint(nLayerP2d2.ToVector(), lByAnglePoint));

                                extraLine = lposs2;

                                dicRtn.Add(1, extraLine);

                                // Outer keys are the layer enum's integer value written as a
                                // string; each layer key is added once here.
                                dic.Add(((int)Layer.Bars).ToString(), dicRtn);

                                extraLine = null;

                                // The BarEnd1 line runs from the end of the last layer's last
                                // polyline back to the end of the first layer's first polyline.
                                var lposs22 = new List<Point3D>();
                                lposs22.Add(ToPoint(pLine2D2.Segments.LastOrDefault().EndPoint.ToVector(), lByAnglePoint));

                                extraLine = lposs22;
                                extraLine.Add(ToPoint(pLine2D.Segments.LastOrDefault().EndPoint.ToVector(), lByAnglePoint));

                                dicRtn = new Dictionary<int, IList<Point3D>>();
                                dicRtn.Add(0, extraLine);

                                dic.Add(((int)Layer.BarEnd1).ToString(), dicRtn);

                                break;

                            default:
                                throw new NotSupportedException();

                        }
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }


            // Callers get null instead of an empty map whenever no shape case filled it.
            if (dic.Count <= 0)
            {
                return null;
            }

            return dic;
        }

        /// <summary>
        /// Returns null when para is null; otherwise the work is done by Set3DPolyLinesOfReif.
        /// </summary>
        private static IDictionary<int, IList<Point3D>> GetRelativeInputPoints(IDRModel3D model, Point3D pRef, IRelativeInputPointParam para)
        {
            if(para != null)
            {
                var dir = para.ReferenceSystemValue;

                // A new Matrix is the identity, so without a distance parameter no
                // reference-system transform is applied.
                Matrix matrix = new Matrix();

                var dValue = new Point();

                if (para.DistancePointParam != null)
                {
                    // GetOriginofReferenceSys returns the origin and fills matrix through ref;
                    // without a distance parameter the origin stays at (0,0).
                    dValue = Global.GetOriginofReferenceSys(model, para.DistancePointParam, dir, ref matrix);
                }

                // The matrix, the origin and the input X and Y are passed on together with pRef.
                return Set3DPolyLinesOfReif(matrix, pRef, dValue, para.X, para.Y);
            }

            return null;
        }
    }
}
