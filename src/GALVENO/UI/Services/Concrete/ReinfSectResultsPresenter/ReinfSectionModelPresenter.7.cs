/*
 * Draws a reinforced cross-section's strain diagram into a Scene2D and marks matching deformation
 * points. DrawSectionGeometry takes the section's bounding rectangle and asks BuildCurvePoints for
 * a zigzag edge at x = maxY. It closes that edge against the x = 0 axis into an outline, draws a
 * horizontal line from the axis to the edge for each discretized reinforcement contour point, and
 * adds the strain-curve scene built from the same outline and points. DrawReinforcementLayout
 * works on its own: it draws a component path for a point only when the point's deformation
 * matches the requested strain and ductility strain.
 */
using CI;
using CI.Common;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        static void DrawReinforcementLayout(ISectCompModel sectionModel, PlaneDeformation planeDeformation, Scene2D scene2D,
            SetupPresenter setupPresenter, double maxY, double ductilityStrain, double strain, Point p, object tag)
        {
            double x = 0;
            double y = 0;
            // The helper writes its results to y and then x; if it cannot resolve a deformation
            // for p, nothing is drawn.
            if (!PointsPresenterHelpers.GetDeformationPoint(sectionModel, planeDeformation, p.VectorXY(), out y, out x))
            {
                return;
            }

            // A y of zero (within 1e-09) is left undrawn; otherwise x must match strain within
            // 0.001 and y must match ductilityStrain within 1e-10.
            if (!y.IsZero(1e-09))
            {
                if (x.EqualsP(strain, 0.001) && y.EqualsP(ductilityStrain, 1e-10))
                {
                    var desc = PointsPresenterHelpers.GetDeformationPointDescription(Resources.Strings.CSTRAIN,
                        Resources.Units.CSTRAIN, PointsPresenterHelpers.GetDeformationValue(x, y));
                    var path = PointsPresenterHelpers.GetDeformationCompPath(sectionModel.Component as ICssComponent, p, setupPresenter, maxY, strain, desc, tag);
                    if (path != null)
                    {
                        // The same description is passed to the path helper and to the scene
                        // entry.
                        scene2D.Add(path, 1, 0, default(Point), desc, null, "");
                    }
                }
            }
        }

        static void DrawSectionGeometry(ICrossSection crossSection, Scene2D scene2D,
            SetupPresenter setupPresenter, double maxY, double ductilityStrain)
        {
            var extent = crossSection.GetBoundingRect(0, -1);
            // Passing this height for both end lengths means BuildCurvePoints caps each of them at
            // one sixth of the height.
            var axisLength = extent.Bottom - extent.Top;
            IList<Point> xYPoints = BuildCurvePoints(extent.Top, extent.Bottom, axisLength, axisLength, ductilityStrain, maxY);

            // The outline runs from (maxY, Top) along the curve points, across to (0, Bottom), up
            // to (0, Top) and back to its start, enclosing the band between the axis and the edge.
            IPolyLine2D path = new PolyLine2D();
            path.Add(new Point(maxY, extent.Top).VectorXY());
            if (xYPoints != null)
            {
                // Curve points sit at maxY or to its right, so this filter drops them only when
                // those X values are zero.
                foreach (var point in xYPoints.Where(p => !p.X.EqualsP(0)))
                {
                    path.Close().MoveTo((Vector)point);
                }
            }
            else
            {
                path.Close().MoveTo((Vector)new Point(maxY, extent.Bottom));
            }

            path.Close().MoveTo((Vector)new Point(0, extent.Bottom));
            path.Close().MoveTo((Vector)new Point(0, extent.Top));
            path.Close().MoveTo((Vector)new Point(maxY, extent.Top));
            Path2D item = Scene2D.CreatePath(path, false);

            Scene2D.Pen blackPen = Scene2D.CreatePen(Colors.Black, 0);
            Scene2D.Pen dashedPen = Scene2D.CreatePen(Colors.Black, 0);
            // Both pens are black with width 0, and only this negative stroke pattern sets the
            // dashed one apart.
            dashedPen.StrokePattern = -0.003;
            Scene2D.Brush gradientBrush = Scene2D.CreateTransparentBrush(Colors.White);
            scene2D.Add(item, blackPen, gradientBrush, null);

            foreach (var reinf in crossSection.ConcreteArea().Components)
            {
                // Spacing is read as radians and turned into degrees for the discretizer, so PI/12
                // gives 15; a spacing not above zero falls back to 15 degrees.
                var reinfSpacingParam = reinf.Geometry.Spacing.IsGreater(0, 1e-10) ? reinf.Geometry.Spacing / System.Math.PI * 180 : 15;
                var polyLineDiscretizator = new PolyLine2DDiscretizator();
                polyLineDiscretizator.AngleInDegrees = reinfSpacingParam;
                polyLineDiscretizator.MaxLength = double.MaxValue;
                polyLineDiscretizator.Separation = 1;
                IPolygon2D reinfContour = new Polygon2D();
                polyLineDiscretizator.Discretizate(reinf.Geometry.ReinfBound, ref reinfContour, null);

                foreach (var point in reinfContour.Where(p => !p.X.EqualsP(0)))
                {
                    // The line's far end is read from the curve at this point's Y, or is maxY when
                    // there is no curve.
                    double xCoordLoc = xYPoints is null ? maxY : CPointXByYUsingEpilinerPoints(xYPoints, point.Y, maxY);

                    var filPath = new List<Point>(reinfContour as List<Point>).PerpendToAxisPath(true, point, new Vector(1, 0));

                    if (filPath != null && filPath.Count > 0)
                    {
                        // When the perpendicular path reaches negative X, the line is dashed, and
                        // it is dropped entirely if any contour point lies below Y = 0.01;
                        // otherwise the solid line below is drawn.
                        if (filPath.Count(p => p.X < 0) > 0)
                        {
                            if (reinfContour.Any(p => p.Y < 0.01))
                            {
                                continue;
                            }

                            scene2D.AddLine(new Point(0, point.Y), new Point(xCoordLoc, point.Y), dashedPen, null);
                            continue;
                        }
                    }

                    scene2D.AddLine(new Point(0, point.Y), new Point(xCoordLoc, point.Y), blackPen, null);
                }
            }

            // The strain scene reuses the finished outline and curve points, and it is added only
            // if one is returned.
            var strainScene = CreateStrainCurveScene(path, xYPoints, ductilityStrain, setupPresenter);
            if (strainScene != null)
            {
                scene2D.Add(strainScene, 1, 0, default(Point), "", null, "");
            }
        }

        /// <summary>
        /// Builds the zigzag edge at x = maxY: a straight run at each end and, between them, equal
        /// intervals that each carry one outward bump.
        /// </summary>
        static IList<Point> BuildCurvePoints(double sectXStart, double sectYEnd, double gegmaiehXLen, double gegmaiehYLen, double testStrain, double maxY)
        {
            List<Point> epilinerPoints = new List<Point>();

            var yLength = sectYEnd - sectXStart;

            // Each end run is capped at one sixth of the span, so a yLength of 1.2 makes both 0.2
            // and leaves 0.8 for the intervals.
            gegmaiehXLen = System.Math.Min(gegmaiehXLen, yLength / 6);
            gegmaiehYLen = System.Math.Min(gegmaiehYLen, yLength / 6);

            int intervialCount = 4;
            var maxXPoint = (yLength - gegmaiehYLen - gegmaiehXLen) / intervialCount;

            // The count starts at 4 and grows until an interval is at most 0.1; for 0.8 this gives
            // 0.2, 0.16, 0.133 and 0.114, then stops at 8 intervals of 0.1.
            while (maxXPoint.IsGreater(0.1, 1e-10))
            {
                maxXPoint = (yLength - gegmaiehYLen - gegmaiehXLen) / ++intervialCount;
            }

            // The bump offsets scale with the interval: X by sqrt(strain)·cos(strain) and Y by
            // strain. Math.Sqrt gives NaN for a negative strain, which makes both offsets NaN.
            var xGegPoint = maxXPoint * System.Math.Sqrt(testStrain) * System.Math.Cos(testStrain);
            var yGegPoint = maxXPoint * System.Math.Sqrt(testStrain) * System.Math.Sqrt(testStrain);

            epilinerPoints.Add(new Point(maxY, sectXStart));
            epilinerPoints.Add(new Point(maxY, sectXStart + gegmaiehYLen));
            var point = 0;
            var c1G = sectXStart + gegmaiehYLen;
            // Each pass adds a bump point right of maxY and then returns to maxY one interval
            // further on, so the list holds 3 + 2 × intervals points. The last interval ends one
            // end run short of sectYEnd, and the final point bridges that gap.
            while (point < intervialCount)
            {
                epilinerPoints.Add(new Point(maxY + xGegPoint, c1G + yGegPoint));
                epilinerPoints.Add(new Point(maxY, c1G + maxXPoint));
                c1G += maxXPoint;
                point += 1;
            }
            epilinerPoints.Add(new Point(maxY, sectYEnd));
            return epilinerPoints;
        }
    }
}
