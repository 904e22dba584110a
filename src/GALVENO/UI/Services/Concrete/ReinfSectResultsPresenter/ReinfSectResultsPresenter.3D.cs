/*
 * Draws a diagram of result values along the boundary edges of a polygon section component onto a
 * 2D scene, rotated by a given angle. For each boundary edge it samples the values at evenly
 * spaced points and builds a filled polygon between the edge baseline and the values scaled by
 * scaleFactor. When limitStrainToUltimateValue is set, the part of an edge whose parameter reaches
 * MinLength is drawn as a separate polygon in the standard colour. Points where the value is near
 * zero or the strain equals MinLength are gathered across all edges and drawn as polylines after
 * the loop.
 */
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.SectionModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using CI.Common;
using CI.Geometry2D;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.Concrete;
using GALVENO.ConcreteModel.Results;
using CI.Math;
using CI.ReinforcedSection;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        /// <summary>
        /// sectComp must be a ModelPolygonComponent: the as-casts in the edge loop yield null for
        /// any other type, and reading Points then throws.
        /// </summary>
        static private void RenderPolygonResults(IReinforcedSectModel reinfSect, IReinforcedSectModel reinfSectMin,
             ISectCompModel sectComp, IList<IResultComponentBase> resultsNZArr, PlaneDeformation resultsPlDeform,
            PlaneDeformationType resultsPlDeformType, double scaleFactor, Color curStrainColor, double brushAlpha,
            SetupPresenter setupPresenter, double angle, Scene2D scene, bool limitStrainToUltimateValue)
        {
            // The deformation plane is chosen by resultsPlDeformType from the given plane and
            // results; a null plane means there is nothing to draw, so the method returns before
            // creating any scene items.
            PlaneDeformation planeDeformation = CrackDirectDesignPresenter3D
                                              .GetPlaneDeformationByType(resultsPlDeformType, resultsPlDeform, sectComp, resultsNZArr);

            if (planeDeformation == null)
            {
                return;
            }

            Matrix rotMat = new Matrix();
            // The angle arrives in radians, but Matrix.RotatePrepend expects degrees, so it is
            // converted; every point sent to the scene passes through this matrix.
            rotMat.RotatePrepend(angle * 180 / System.Math.PI);
            // Pen, font and brush in the current strain colour are used for the ordinary diagram
            // parts.
            Scene2D.Pen brPen = ConcreteStyleResources.CreateSolidColorPen(curStrainColor, 0);
            Scene2D.FontPattern brFont = ConcreteStyleResources.CreateFontPattern(String.Empty, curStrainColor, Scene2D.FontStyle.Normal);
            Scene2D.Brush brFillBrush = ConcreteStyleResources.CreateSolidColorBrush(-20, brushAlpha, Colors.White, brPen);

            // A second set in the standard colour marks the parts at or above MinLength, both for
            // polygons and for value labels.
            Scene2D.Pen colPen = ConcreteStyleResources.CreateSolidColorPen(StandardColors.Color, 0);
            Scene2D.FontPattern colFont = ConcreteStyleResources.CreateFontPattern(String.Empty, StandardColors.Color, Scene2D.FontStyle.Normal);
            Scene2D.Brush colFillBrush = ConcreteStyleResources.CreateSolidColorBrush(-20, brushAlpha, Colors.White, colPen);

            double zeroX = 0, zeroY = 0;
            // zeroX and zeroY are only used to decide whether a value label is shown at an edge
            // start.
            ReinfSectResultsComponent3D.GetMinDeformPoint(sectComp, planeDeformation, out zeroX, out zeroY, true);
            double MinLength = 1.0;
            double MaxLength = 1.0;
            // The initial 1.0 values are replaced through the out parameters; MinLength is the
            // threshold that edge parameter values are compared against for the limit parts.
            ReinfSectResultsComponent3D.GetComponentLengths(sectComp, out MinLength, out MaxLength);

            // These lists collect points across all edges and are drawn only once, after the loop.
            IList<Point> zeroLinePoints = new List<Point>();
            IList<Point> limitBasePoints = new List<Point>();
            IList<Point> limitOffsetPoints = new List<Point>();

            // Sampling step along an edge: an edge of length 0.11 gives (int)(4.4) + 1 = 5
            // segments.
            double colorLength = 0.025;
            // The negative factor plots positive values on the opposite side of the offset
            // direction from negative ones.
            double offsetFactor = -1.0;
            double textHeight = ConcreteStyleResources.DefaultFont.Size;

            // Starting at 1 pairs each point with the one before it, so each edge runs from point
            // i - 1 to point i.
            for (int i = 1; i < (sectComp as ModelPolygonComponent).Points.Count; i++)
            {
                Point inPoint1 = (sectComp as ModelPolygonComponent).Points[i - 1];
                Point inPoint2 = (sectComp as ModelPolygonComponent).Points[i];
                if (!IsComponentEdge(sectComp, inPoint1, inPoint2))
                {
                    continue;
                }

                double firstEpsilon = PresenterUtils.GetValueByParameter(sectComp, planeDeformation, inPoint1);
                double secondEpsilon = PresenterUtils.GetValueByParameter(sectComp, planeDeformation, inPoint2);

                double epsilon = 0;

                // Value label at the edge start point
                if (PresenterUtils.IsValueLabelShown(zeroX, zeroY, firstEpsilon, setupPresenter.ValueLabelMode))
                {
                    // Only the value output is used for the label; the epsilon output is
                    // overwritten again further down.
                    double resultsStrain = 0.0;
                    ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr,
                        sectComp, resultsPlDeform, resultsPlDeformType, inPoint1, out epsilon, out resultsStrain);

                    if (!MathUtils.IsZero(resultsStrain, 1e-9))
                    {
                        Point movePoint = rotMat.Transform(inPoint1);
                        // Negative values are right-aligned and shifted by half a text height one
                        // way, positive values left-aligned and shifted the other way; with
                        // scaleFactor 10 and a value of -0.002 the offset is 0.02 plus half the
                        // text height.
                        bool isNegative = MathUtils.IsLess(resultsStrain, 0.0, 1e-10);
                        Point textPoint = isNegative
                            ? CreateOffsetPoint(offsetFactor * scaleFactor * resultsStrain + textHeight / 2, movePoint.X, movePoint.Y)
                            : CreateOffsetPoint(offsetFactor * scaleFactor * resultsStrain - textHeight / 2, movePoint.X, movePoint.Y);
                        Scene2D.TextAlign textAlign = isNegative ? Scene2D.TextAlign.Right : Scene2D.TextAlign.Left;

                        // The label uses the standard-colour font when the start parameter has
                        // reached MinLength, matching the colour of the limit polygon.
                        scene.AddText((string)StrainValueConverter.Instance.Convert(resultsStrain, typeof(double), null, null),
                            textHeight, textPoint, -20, textAlign,
                            MathUtils.IsGreaterOrEqual(firstEpsilon, MinLength, 1e-10) ? colFont : brFont, null);
                    }
                }

                // The values at both edge ends decide whether the edge is drawn at all and where
                // it is cut.
                double firstValue = 0.0;
                ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr,
                    sectComp, resultsPlDeform, resultsPlDeformType, inPoint1, out epsilon, out firstValue);
                double secondValue = 0.0;
                ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr,
                    sectComp, resultsPlDeform, resultsPlDeformType, inPoint2, out epsilon, out secondValue);

                // An edge with both end values no larger than 1e-10 in magnitude adds nothing to
                // the scene.
                if (!MathUtils.IsGreater(System.Math.Abs(firstValue), 0.0, 1e-10) &&
                    !MathUtils.IsGreater(System.Math.Abs(secondValue), 0.0, 1e-10))
                {
                    continue;
                }

                // Cut off the part of the edge without a result value
                if (MathUtils.IsGreater(firstEpsilon, 0.0, 1e-10) && MathUtils.IsZero(firstValue, 1e-9) ||
                    MathUtils.IsGreater(secondEpsilon, 0.0, 1e-10) && MathUtils.IsZero(secondValue, 1e-9))
                {
                    // The cut point divides the edge in the ratio |first| : |second| of the
                    // parameter values; with 0.002 and -0.006 it lies a quarter of the way from
                    // the start. The sum cannot be zero here, because one parameter is known to be
                    // positive.
                    double distX = (inPoint2.X - inPoint1.X) / (System.Math.Abs(firstEpsilon) + System.Math.Abs(secondEpsilon)) *
                        System.Math.Abs(firstEpsilon) + inPoint1.X;
                    double distY = (inPoint2.Y - inPoint1.Y) / (System.Math.Abs(firstEpsilon) + System.Math.Abs(secondEpsilon)) *
                        System.Math.Abs(firstEpsilon) + inPoint1.Y;
                    // The positive end is the one without a value, so that end is moved to the cut
                    // point.
                    if (MathUtils.IsGreater(firstEpsilon, 0.0, 1e-10))
                    {
                        inPoint1 = new Point(distX, distY);
                    }
                    else
                    {
                        inPoint2 = new Point(distX, distY);
                    }
                }

                // Part of the edge at the ultimate strain limit
                Point limitPoint1 = new Point();
                // Both limit points default to the origin, so when no limit part exists their
                // distance is zero and the limit polygon is skipped.
                Point limitPoint2 = new Point();
                if (limitStrainToUltimateValue)
                {
                    if (MathUtils.IsGreaterOrEqual(firstEpsilon, MinLength, 1e-10) ||
                        MathUtils.IsGreaterOrEqual(secondEpsilon, MinLength, 1e-10))
                    {
                        if (MathUtils.IsGreaterOrEqual(firstEpsilon, MinLength, 1e-10) &&
                            MathUtils.IsGreaterOrEqual(secondEpsilon, MinLength, 1e-10))
                        {
                            // The whole edge is at the limit: it moves to the limit points, and
                            // the zeroed edge points make the ordinary polygon test fail.
                            limitPoint1 = new Point(inPoint1.X, inPoint1.Y);
                            limitPoint2 = new Point(inPoint2.X, inPoint2.Y);
                            inPoint1 = new Point();
                            inPoint2 = new Point();
                        }
                        else if (!MathUtils.IsZero(System.Math.Abs(firstEpsilon) + System.Math.Abs(secondEpsilon), 1e-9))
                        {
                            // The split point is where the parameter equals MinLength, found by
                            // linear interpolation; with MinLength 0.0035 and ends 0.005 and 0.002
                            // both differences are 0.0015, so it lies at the midpoint.
                            double firstDiff = System.Math.Abs(firstEpsilon - MinLength);
                            double secondDiff = System.Math.Abs(secondEpsilon - MinLength);
                            double distX = (inPoint2.X - inPoint1.X) / (firstDiff + secondDiff) * firstDiff + inPoint1.X;
                            double distY = (inPoint2.Y - inPoint1.Y) / (firstDiff + secondDiff) * firstDiff + inPoint1.Y;

                            // The end at or above the limit keeps the limit part. A first end
                            // exactly equal to MinLength takes the first branch.
                            if (MathUtils.IsGreaterOrEqual(firstEpsilon, MinLength, 1e-10))
                            {
                                limitPoint1 = new Point(inPoint1.X, inPoint1.Y);
                                limitPoint2 = new Point(distX, distY);
                                inPoint1 = new Point(distX, distY);
                            }
                            else
                            {
                                limitPoint1 = new Point(distX, distY);
                                limitPoint2 = new Point(inPoint2.X, inPoint2.Y);
                                inPoint2 = new Point(distX, distY);
                            }
                        }
                    }
                }

                // Diagram area between point 1 and point 2
                if (MathUtils.IsGreater(PresenterUtils.GetDistance(inPoint1, inPoint2), 0.0, 1e-10))
                {
                    // At least three segments are sampled; an edge of length 0.01 gives (int)(0.4)
                    // + 1 = 1, raised to 3.
                    int generatePointCount = System.Math.Max(3, (int)(PresenterUtils.GetDistance(inPoint1, inPoint2) / colorLength) + 1);
                    IList<Point> firstPolyPoints = new List<Point>();
                    Point movePoint = rotMat.Transform(inPoint1);
                    // The polygon starts on the baseline at the edge start, so the fill closes
                    // against the edge.
                    firstPolyPoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));

                    // The bound is inclusive, so both edge ends are sampled and count + 1 points
                    // are evaluated.
                    for (int j = 0; j <= generatePointCount; j++)
                    {
                        Point innerPoint = new Point(inPoint1.X + (inPoint2.X - inPoint1.X) / generatePointCount * j,
                            inPoint1.Y + (inPoint2.Y - inPoint1.Y) / generatePointCount * j);

                        double curStrain = 0.0;
                        double curValue = 0.0;
                        ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr, sectComp,
                            resultsPlDeform, resultsPlDeformType, innerPoint, out curStrain, out curValue);

                        movePoint = rotMat.Transform(innerPoint);

                        // Samples with a magnitude below 0.001 stay out of the polygon and mark
                        // the zero line instead.
                        if (!MathUtils.IsZero(curValue, 0.001))
                        {
                            firstPolyPoints.Add(CreateOffsetPoint(offsetFactor * scaleFactor * curValue, movePoint.X, movePoint.Y));
                        }
                        else
                        {
                            zeroLinePoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));
                        }
                    }

                    movePoint = rotMat.Transform(inPoint2);
                    // The polygon ends back on the baseline at the edge end.
                    firstPolyPoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));
                    scene.AddPolygon(GeometryFactory.CreatePolygon(firstPolyPoints, true, null), brPen, brFillBrush, null);
                }

                // Diagram area at the ultimate strain limit
                if (MathUtils.IsGreater(PresenterUtils.GetDistance(limitPoint1, limitPoint2), 0.0, 1e-10))
                {
                    // Unlike the ordinary part, this count has no minimum of three, so a short
                    // limit part may be sampled with a single segment.
                    int limitPointCount = (int)(PresenterUtils.GetDistance(limitPoint1, limitPoint2) / colorLength) + 1;
                    IList<Point> limitPolyPoints = new List<Point>();
                    Point movePoint = rotMat.Transform(limitPoint1);
                    double curStrain = 0.0;
                    double curValue = 0.0;
                    ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr, sectComp,
                        resultsPlDeform, resultsPlDeformType, limitPoint1, out curStrain, out curValue);
                    // The baseline start point is added only when the value there is not near
                    // zero.
                    if (!MathUtils.IsZero(curValue, 0.001))
                    {
                        limitPolyPoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));
                    }

                    for (int j = 0; j <= limitPointCount; j++)
                    {
                        Point innerPoint = new Point(limitPoint1.X + (limitPoint2.X - limitPoint1.X) / limitPointCount * j,
                            limitPoint1.Y + (limitPoint2.Y - limitPoint1.Y) / limitPointCount * j);

                        curStrain = 0.0;
                        curValue = 0.0;
                        ReinfSectResultsComponent3D.GetStrainByPlaneDeform(reinfSect, reinfSectMin, resultsNZArr, sectComp,
                            resultsPlDeform, resultsPlDeformType, innerPoint, out curStrain, out curValue);

                        movePoint = rotMat.Transform(innerPoint);
                        // Every limit sample is added to the polygon, whatever its value.
                        limitPolyPoints.Add(CreateOffsetPoint(offsetFactor * scaleFactor * curValue, movePoint.X, movePoint.Y));

                        // Samples whose strain equals MinLength feed the base and offset polylines
                        // that outline the limit level.
                        if (MathUtils.IsEqual(curStrain, MinLength, 1e-10))
                        {
                            limitBasePoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));
                            limitOffsetPoints.Add(CreateOffsetPoint(offsetFactor * scaleFactor * curValue, movePoint.X, movePoint.Y));
                        }
                    }

                    movePoint = rotMat.Transform(limitPoint2);
                    limitPolyPoints.Add(CreateOffsetPoint(0.0, movePoint.X, movePoint.Y));
                    scene.AddPolygon(GeometryFactory.CreatePolygon(limitPolyPoints, true, null), colPen, colFillBrush, null);
                }
            }

            // The gathered polylines are drawn after all edge polygons, the zero line in the
            // strain colour and the limit lines in the standard colour.
            AddPolyline(zeroLinePoints, brPen, scene);
            AddPolyline(limitBasePoints, colPen, scene);
            AddPolyline(limitOffsetPoints, colPen, scene);
        }
    }
}
