/*
 * Builds 2D scenes for a reinforced concrete section view: dimension-style poly-arrows laid beside
 * the section, and a stack of member text labels. CreateSceneCssDimLines collects arrow end points
 * from the visible internal forces through AddInternalForces. It groups them into chains that it
 * projects onto a horizontal line at yBottom or a vertical line at xLeft, turns them with one
 * shared rotation matrix, and passes each group to Planar2DGraph.DrawPolyArrow. Every visibility
 * and colour choice comes from a ReinfSectionPresenter query on the same SetupPresenter.
 * DrawMemberLabels writes text objects into a new scene, one line below the other.
 */
using CI.GiCL2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.SceneDrw2D;
using CI.Common;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
     /// Class used as library for presenting concrete section in 2D.
     /// </summary>
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Returns a new scene that stays empty unless the LCS or plane-deformation flags are on;
        /// each of fc, frt, frc and ftt adds end points only when its own display flag is set.
        /// lcsRotation goes to GetRebarBottomRight and AddInternalForces, while the matrix angle
        /// comes from planeDef.
        /// </summary>
        public static Scene2D CreateSceneCssDimLines(
            IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef,
            InternalForce fc, InternalForce frt, InternalForce frc, InternalForce ftt,
            Rect2D cssBound, SetupPresenter setupPresent, double lcsRotation)
        {
            var scene = new Scene2D();
            // The angle is in radians and stays 0 unless strain-gradient display is switched on
            // and planeDef exists; it is converted to degrees for Matrix.Rotate.
            var lcsAngle = setupPresent?.IsPlaneStrainGradientDefVisible == true && planeDef != null ?
                -PlaneDeformation.Rad90DegScaleFactor(planeDef.StrainGradient) : 0;

            var lcsRotMatrix = new Matrix();
            lcsRotMatrix.Rotate(lcsAngle * 180 / Math.PI);

            var areaBottomRight = GetRebarBottomRight(CreateCrossSection(reinfSectModel, reinfSection), lcsRotation, -1);
            
            var xLeft = Rect2D.Left(ref cssBound) - ReinfSectionPresenter.SpAreaReinf(setupPresent);
            // yBottom is the bound's bottom plus the reinforcement spacing when there is no plane
            // deformation or its scaled gradient is within 1e-10 of zero, otherwise the bound's
            // top minus that spacing.
            var yBottom = planeDef == null || ScaleValue.Equals(PlaneDeformation.Rad90DegScaleFactor(planeDef.StrainGradient), 0, 1e-10) ?
                Rect2D.Bottom(ref cssBound) + ReinfSectionPresenter.SpAreaReinf(setupPresent) :
                Rect2D.Top(ref cssBound) - ReinfSectionPresenter.SpAreaReinf(setupPresent);

            var lcsCollection = new List<Point[]>();
            var lcsRotatedCollection = new List<Point[]>();

            if (ReinfSectionPresenter.IsLcsVisible(setupPresent))
            {
                IList<Point> arrowEnd = new List<Point>();
                var arrows = new List<Point>();

                if (ReinfSectionPresenter.IsDisplFcVisible(setupPresent))
                {
                    AddInternalForces(fc, lcsRotation, ref arrowEnd);
                }
                if (ReinfSectionPresenter.IsDisplFrtVisible(setupPresent))
                {
                    AddInternalForces(frt, lcsRotation, ref arrowEnd);
                }
                if (ReinfSectionPresenter.IsDisplFrcVisible(setupPresent))
                {
                    AddInternalForces(frc, lcsRotation, ref arrowEnd);
                }
                if (ReinfSectionPresenter.IsDisplFttVisible(setupPresent))
                {
                    AddInternalForces(ftt, lcsRotation, ref arrowEnd);
                }

                // Points with negative X are grouped outward from the origin: each pass takes the
                // remaining point with the largest positive Y and the one with the most negative
                // Y, in the order upper, origin, lower. For example (-1,5), (-2,3), (-4,-2) give
                // [(-1,5),(0,0),(-4,-2)] and then [(-2,3),(0,0)].
                var arrowsXNeg = arrowEnd.Where(p => p.X < 0).ToList();
                // Each pass removes at least one point with non-zero Y, so the loop ends; points
                // whose Y is exactly 0 are never taken and are left out.
                while (arrowsXNeg.Count(p => p.Y != 0) > 0)
                {
                    arrows = new List<Point>();
                    if (arrowsXNeg.Where(p => p.Y > 0).Count() > 0)
                    {
                        var arrowStart = arrowsXNeg.Where(p => p.Y > 0).OrderBy(p => p.Y).LastOrDefault();
                        arrows.Add(arrowStart);
                        arrowsXNeg.Remove(arrowStart);
                    }
                    // The origin is always added between the two picks, so a chain holds two or
                    // three points.
                    arrows.Add(new Point());
                    if (arrowsXNeg.Any(p => p.Y < 0))
                    {
                        var arrowStart = arrowsXNeg.Where(p => p.Y < 0).OrderBy(p => p.Y).FirstOrDefault();
                        arrows.Add(arrowStart);
                        arrowsXNeg.Remove(arrowStart);
                    }
                    if (arrows.Count() >= 2)
                    {
                        var LCSonCSS = new Point[arrows.Count()];
                        var enumeratorArrows = arrows.GetEnumerator();
                        while (enumeratorArrows.MoveNext())
                        {
                            Point point = enumeratorArrows.Current;
                            // Only the X of each point is kept: every vertex is moved onto the
                            // horizontal line at yBottom before rotation. IndexOf keeps list order
                            // because a chain never holds two equal points.
                            LCSonCSS[arrows.IndexOf(point)] = lcsRotMatrix.Transform(new Point(point.X, yBottom));
                        }
                        lcsCollection.Add(LCSonCSS);
                    }

                }

                // The second pass mirrors the first for points with Y >= 0, pairing the largest
                // positive X with the most negative X. For example (3,1) and (-2,4) yield
                // [(3,1),(0,0),(-2,4)].
                var arrowsYPos = arrowEnd.Where(p => p.Y >= 0).ToList();
                while (arrowsYPos.Any(p => p.X != 0))
                {
                    arrows = new List<Point>();
                    if (arrowsYPos.Where(p => p.X > 0).Count() > 0)
                    {
                        var arrowStart = arrowsYPos.Where(p => p.X > 0).OrderBy(p => p.X).LastOrDefault();
                        arrows.Add(arrowStart);
                        arrowsYPos.Remove(arrowStart);
                    }
                    arrows.Add(new Point());
                    if (arrowsYPos.Where(p => p.X < 0).Count() > 0)
                    {
                        var arrowStart = arrowsYPos.Where(p => p.X < 0).OrderBy(p => p.X).FirstOrDefault();
                        arrows.Add(arrowStart);
                        arrowsYPos.Remove(arrowStart);
                    }
                    if (arrows.Count() >= 2)
                    {
                        var LCSonCSS = new Point[arrows.Count()];
                        var enumeratorArrows = arrows.GetEnumerator();
                        while (enumeratorArrows.MoveNext())
                        {
                            Point point = enumeratorArrows.Current;
                            // Here only Y is kept and X is fixed at xLeft, so these chains lie on
                            // the vertical line; the example above maps to Y = 1, 0, 4.
                            LCSonCSS[arrows.IndexOf(point)] = lcsRotMatrix.Transform(new Point(xLeft, point.Y));
                        }
                        lcsRotatedCollection.Add(LCSonCSS);
                    }

                }
            }

            // The plane-deformation arrows span the rebar area from GetRebarBottomRight: left,
            // origin, right on the horizontal line, and top, origin, bottom on the vertical line.
            if (ReinfSectionPresenter.IsPlaneDeformationVisible(setupPresent))
            {
                var arrowReinfPlaneDef1 = new Point[3];
                arrowReinfPlaneDef1[0] = lcsRotMatrix.Transform(new Point(Rect2D.Left(ref areaBottomRight), yBottom));
                arrowReinfPlaneDef1[1] = lcsRotMatrix.Transform(new Point(0, yBottom));
                arrowReinfPlaneDef1[2] = lcsRotMatrix.Transform(new Point(Rect2D.Right(ref areaBottomRight), yBottom));
                lcsCollection.Add(arrowReinfPlaneDef1);
                // Each three-point chain is followed by a two-point copy that joins only its outer
                // ends.
                var arrowReinfPlaneDef1_2 = new Point[2];
                arrowReinfPlaneDef1_2[0] = arrowReinfPlaneDef1[0];
                arrowReinfPlaneDef1_2[1] = arrowReinfPlaneDef1[2];
                lcsCollection.Add(arrowReinfPlaneDef1_2);

                var arrowReinfPlaneDef2 = new Point[3];
                arrowReinfPlaneDef2[0] = lcsRotMatrix.Transform(new Point(xLeft, Rect2D.Top(ref areaBottomRight)));
                arrowReinfPlaneDef2[1] = lcsRotMatrix.Transform(new Point(xLeft, 0));
                arrowReinfPlaneDef2[2] = lcsRotMatrix.Transform(new Point(xLeft, Rect2D.Bottom(ref areaBottomRight)));
                lcsRotatedCollection.Add(arrowReinfPlaneDef2);
                var arrowReinfPlaneDef2_2 = new Point[2];
                arrowReinfPlaneDef2_2[0] = arrowReinfPlaneDef2[0];
                arrowReinfPlaneDef2_2[1] = arrowReinfPlaneDef2[2];
                lcsRotatedCollection.Add(arrowReinfPlaneDef2_2);
            }

            if (lcsCollection.Count() > 0)
            {
                // The list is copied into a jagged array in the same order for DrawPolyArrow.
                var lcsArray = new Point[lcsCollection.Count()][];
                var enumeratorLcsPoints = lcsCollection.GetEnumerator();
                while (enumeratorLcsPoints.MoveNext())
                {
                    var lcsPoints = enumeratorLcsPoints.Current;
                    lcsArray[lcsCollection.IndexOf(lcsPoints)] = lcsPoints;
                }
                // The first vertex of the first chain is the reference for the whole group; the
                // rotation is the matrix angle in degrees, plus 180 when yBottom is within 1e-10
                // of zero.
                var rotLCS = planeDef != null ? lcsAngle * 180 / Math.PI : 0;
                rotLCS += ScaleValue.Equals(yBottom, 0, 1e-10) ? 180 : 0;
                Planar2DGraph.DrawPolyArrow(lcsArray, lcsArray[0][0], rotLCS, scene, HelpFunctions.ColorFromHex(ReinfSectionPresenter.GetLCSColor(setupPresent)));
            }

            if (lcsRotatedCollection.Count() > 0)
            {
                var lcsRotatedArray = new Point[lcsRotatedCollection.Count()][];
                var enumeratorLcsRotatedPoints = lcsRotatedCollection.GetEnumerator();
                while (enumeratorLcsRotatedPoints.MoveNext())
                {
                    var lcsRotatedPoints = enumeratorLcsRotatedPoints.Current;
                    lcsRotatedArray[lcsRotatedCollection.IndexOf(lcsRotatedPoints)] = lcsRotatedPoints;
                }
                var rotLCS = planeDef != null ? lcsAngle * 180 / Math.PI : 0;
                // The vertical group is turned by a further -90 degrees: when Rad360ScaleFactor of
                // the angle is within 0.1 of zero the rotation is exactly -90, otherwise it is the
                // angle minus 90.
                rotLCS = ScaleValue.Equals(PlaneDeformation.Rad360ScaleFactor(rotLCS), 0, 0.1) ? -90 : rotLCS - 90;
                Planar2DGraph.DrawPolyArrow(lcsRotatedArray, lcsRotatedArray[0][0], rotLCS, scene, HelpFunctions.ColorFromHex(ReinfSectionPresenter.GetLCSColor(setupPresent)));
            }

            return scene;
        }
        /// <summary>
        /// Returns a scene with one text line per value, stacked downward from Y = 0; the
        /// pre-decrement puts the first line at -lineDist and each further line one lineDist lower.
        /// </summary>
        static Scene2D DrawMemberLabels(IConcreteMemberData memberDataMain)
        {
            var scene = new Scene2D();

            var lineYPos = 0d;
            // The value passed with each text object comes from the default rectangle's bound
            // converted from millimetres to metres, and the line spacing is 1.2 times that value.
            var lineXPos = GeomConvert.Fmm2m(SectionModelPresenter.GeomBound(GALVENO.UI.Services.Concrete.ReinforcedSection.ModelPresenter.RectDefault()));
            var lineDist = GeomConvert.Fmm2m(SectionModelPresenter.GeomBound(GALVENO.UI.Services.Concrete.ReinforcedSection.ModelPresenter.RectDefault())) * 1.2;
            // Exposure classes, combined by string.Concat, are written only for EC2 member data;
            // for other data the creep coefficient becomes the first line, at -lineDist.
            if (memberDataMain is IConcreteMemberDataEc2) { var exposureClasses = (memberDataMain as IConcreteMemberDataEc2).ExposureClasses;
                ServicesColl.TextObjToScene2D(scene, new TextObj(ColorData.BlackColor.Copy(), FontPresenter.Times400Base(598), string.Concat(exposureClasses)),
                    lineXPos, new Point(0, lineYPos -= lineDist));
            }
            // The creep coefficient from the material properties is printed with default ToString
            // formatting, so for EC2 data it lands at -2 × lineDist.
            ServicesColl.TextObjToScene2D(scene, new TextObj(ColorData.BlackColor.Copy(), FontPresenter.Times400Base(598), memberDataMain.MatProp.CoefCreep.ToString()),
                lineXPos, new Point(0, lineYPos -= lineDist));
            return scene;
        }
    }
}
