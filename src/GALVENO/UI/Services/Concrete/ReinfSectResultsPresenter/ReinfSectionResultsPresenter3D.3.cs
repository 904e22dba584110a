/*
 * Draws ultimate-limit-state internal-force results into 2D scenes. Each force becomes an arrow
 * whose length is scaled by its axial value Ny, placed at its moment pair (Mx, My) and labelled
 * with values run through the current unit converters. AddPlotPoint collects the same moment pairs
 * as plain points. CalculateCombiValue finds the largest absolute Ny among the combinations
 * switched on in the setup.
 */
using CI.Presentation;
using CI.Presentation.Services.Common;
using CI.Presentation.Services.Drawing2D;
using CI.Presentation.UnitConverters;
using CI.SceneDrw2D;
using GALVENO.Services.Common.Presentation;
using GALVENO.UI.Services.Concrete.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using GALVENO.UI.Services.Concrete.Drawing2D;
using GALVENO.Services.Concrete.ConcreteResults;
using GALVENO.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.Services.Concrete.ServicePoint.Results;
using CI.Common;
using System.Windows;
using System.Windows.Media;
using GALVENO.Services.Concrete.Common.ResultStatus;
using GALVENO.Services.Presentation.ULS;
using CI.Common.UnitConverters;
using App;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
       
        private static void AddForceDiagram(InternalForce force, double arrowLength, Color arrowColor, string txt, Scene2D scene, double dirAngle)
        {
            // Nothing is drawn when the force is missing; zero components are valid results.
            if (force == null)
                return;

            // WPF Matrix.Rotate expects degrees, so the radian direction is converted first;
            // dirAngle = π/2 gives a 90° rotation.
            Matrix dirMatrix = new Matrix();
            dirMatrix.Rotate(dirAngle * 180.0 / Math.PI);
            // The converters come from the shared units settings singleton, so labels follow
            // whatever units are currently selected.
            ForceConverter forceConverter = UnitsSettingsPresenter.Instance.ForceUnitsConverter;
            PLConverter plConverter = UnitsSettingsPresenter.Instance.PLUnitsConverter;

            // unit of the moments
            string sMomentUnit = StringTable.Get(447) + (string)plConverter.Convert(1.0, typeof(string), StringTable.Get(69), null);
            // _N
            txt = txt + StringTable.Get(459)
                + (string)forceConverter.Convert(force.Ny, typeof(double), StringTable.Get(107), null)
                + (string)forceConverter.Convert(1.0, typeof(string), StringTable.Get(69), null);
            // _My, _Mz
            string momentText = StringTable.Get(1099)
                + (string)UnitsSettingsPresenter.Instance.PLUnitsConverter.Convert(force.Mx, typeof(double), null, null)
                + sMomentUnit
                + StringTable.Get(643)
                + (string)UnitsSettingsPresenter.Instance.PLUnitsConverter.Convert(force.My, typeof(double), null, null)
                + sMomentUnit;

            // The drawn length is arrowLength times Ny, so a negative Ny flips the arrow and a
            // zero Ny gives a zero-length arrow, which BuildArrowSymbol labels differently.
            Scene2D arrowItem = BuildArrowSymbol(arrowLength * force.Ny, arrowColor, txt);
            if (arrowItem != null)
            {
                // Only the placement point is rotated by dirMatrix; the arrow is inserted at the
                // rotated (Mx, My) position with the moment text attached.
                scene.AddItem2D(arrowItem, 1.0, 0.0,
                    dirMatrix.Transform(ToScenePoint(0.0, force.Mx, force.My)), momentText, null, "");
            }
        }

       
        private static void AddPlotPoint(InternalForce myMoment, IList<Point> points)
        {
            // Uses the same null check as AddForceDiagram so that plot points and arrows
            // stay matched one to one.
            if (myMoment == null)
                return;

            // Mx becomes the X and My the Y of the plot point, matching the position
            // AddForceDiagram uses before rotation.
            points.Add(new Point(myMoment.Mx, myMoment.My));
        }

       
        private static Scene2D BuildArrowSymbol(double arrowLength, Color foreColor, string text)
        {
            // The last quarter of the length is the head. With arrowLength = 2, the shaft ends at
            // 1.5 and the head spans 1.5 to 2.0.
            double margin = 0.25;
            double dotSize = 0.01;
            Scene2D arrowScene = new Scene2D();
            // horizontal line
            Scene2D horLineScene = GetScenedHorLineForArrow(margin * arrowLength / 2.0, foreColor, false, foreColor);
            arrowScene.AddItem2D(horLineScene, 1.0, 0.0, new Point(), "", null, "");

            // head of arrow
            Scene2D headOfArrowScene = BuildCircleScene(margin * arrowLength / 2.0, margin * arrowLength, foreColor);
            arrowScene.AddItem2D(headOfArrowScene, 1.0, 0.0, new Point(), "", null, "");

            // shaft of arrow with the head at its end
            Scene2D symbolScene = new Scene2D();
            // Shaft and head share the point (1 − margin)·arrowLength, so the head starts exactly
            // where the shaft ends.
            symbolScene.AddLine2D(new Point(), ToScenePoint((1.0 - margin) * arrowLength, 0.0, 0.0),
                Scene2DAddItem2DSupport.Instance.GetPen(foreColor, 0.0), null);
            symbolScene.AddItem2D(arrowScene, 1.0, 0.0, ToScenePoint((1.0 - margin) * arrowLength, 0.0, 0.0), "", null, "");

            // dot for points
            symbolScene.AddLine2D(
                ToScenePoint(0, -dotSize, -dotSize),
                ToScenePoint(0, dotSize, +dotSize), Scene2DAddItem2DSupport.Instance.GetPen(foreColor, 0.0), null);
            // Together with the previous line this draws a small X of half-size dotSize at the
            // origin, marking the force point even when the arrow has zero length.
            symbolScene.AddLine2D(
                ToScenePoint(0, -dotSize, +dotSize),
                ToScenePoint(0, dotSize, -dotSize), Scene2DAddItem2DSupport.Instance.GetPen(foreColor, 0.0), null);

            // explanation
            double textSize = SceneInfo.Instance.TextSize;
            double textX;
            // For a non-zero length the text sits half a text size back from the tip and is
            // centred. For a zero length it sits half a text size to the right and is
            // right-aligned.
            if (!Maths.AlmostEquals(arrowLength, 0.0, 1e-10))
                textX = arrowLength - textSize / 2.0;
            else
                textX = arrowLength + textSize / 2.0;
            symbolScene.AddText2D(text, textSize, ToScenePoint(textX, 0.0, 0.0), 0.0,
                Maths.AlmostEquals(arrowLength, 0.0, 1e-10) ? Scene2D.TextAlign.eAT_Right : Scene2D.TextAlign.eAT_Middle,
                new Scene2D.TextAttribute(string.Empty, foreColor, default(Scene2D.FontStyle), null), null);
            return symbolScene;
        }

        private static Scene2D BuildCircleScene(double radius, double length, Color color)
        {
            Scene2D circleScene = new Scene2D();

            Scene2D.Pen pen;
            pen = Scene2DAddItem2DSupport.Instance.GetPen(color, 0.0);
            double steps = 30.0;
            // Lines run from points on a circle of radius radius/2 at the base to the apex at
            // (length, 0, 0), forming a cone-like head. At 30° steps with 360 included, 13 lines
            // are drawn, and the last one repeats the first.
            for (double angD = 0.0; angD <= 360.0; angD += steps)
            {
                double ang = angD / 180.0 * Math.PI;
                Point pointBegin = ToScenePoint(0, radius / 2.0 * Math.Cos(ang), radius / 2.0 * Math.Sin(ang));
                Point pointEnd = ToScenePoint(length, 0, 0);
                circleScene.AddLine2D(pointBegin, pointEnd, pen, null);
            }

            return circleScene;
        }

        private static double CalculateCombiValue(IResULSCheckResponseOneCombi results, SetupPresenter setupPresenter)
        {
            // Starts at zero, so a null result or no enabled combination returns 0.
            double maxLength = 0.0;
            if (results == null)
                return maxLength;
            // Each combination counts only when its Show flag is set and its force exists; the
            // result is the largest |Ny|. For example, Ny values of −120 and 80 give 120.
            if (setupPresenter.ShowMaxMx && results.ResultInternalForcesMaxMxUlsMyComb != null)
            {
                maxLength = Math.Max(maxLength, Math.Abs(results.ResultInternalForcesMaxMxUlsMyComb.Ny));
            }
            if (setupPresenter.ShowMinMx && results.ResultInternalForcesMinMxUlsMyComb != null)
            {
                maxLength = Math.Max(maxLength, Math.Abs(results.ResultInternalForcesMinMxUlsMyComb.Ny));
            }
            if (setupPresenter.ShowMaxMy)
            {
                if (results.ResultInternalForcesMaxMyUlsMxComb != null)
                {
                    maxLength = Math.Max(maxLength, Math.Abs(results.ResultInternalForcesMaxMyUlsMxComb.Ny));
                }
            }
            if (setupPresenter.ShowMinMy && results.ResultInternalForcesMinMyUlsMxComb != null)
            {
                maxLength = Math.Max(maxLength, Math.Abs(results.ResultInternalForcesMinMyUlsMxComb.Ny));
            }
            // This result is considered without any Show flag; whether it counts depends only on
            // this AlmostEquals check on its Ny.
            if (!Maths.AlmostEquals(results.ResultInternalForcesMaxULS_M.Ny, 0.1))
            {
                maxLength = Math.Max(maxLength, Math.Abs(results.ResultInternalForcesMaxULS_M.Ny));
            }
            return maxLength;
        }
    }
}
