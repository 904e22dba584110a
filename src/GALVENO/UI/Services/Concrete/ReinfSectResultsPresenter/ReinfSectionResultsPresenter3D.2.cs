/*
 * Draws projected 3D bars as 2D scenes, and builds labelled scenes of reinforcement results. A bar
 * is drawn as two circle outlines in the local y-z plane, one at the origin and one moved to the
 * projected far end, joined by eight lines. CreateReinforcementScene draws the section and rebars
 * into one scene and finds the highest top among it and the optional scale scenes. AddLabel then
 * pairs that scene with each non-null scale and sets a caption at that shared height. The results
 * go into two lists, which are joined at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using CI.SceneDrw2D;
using CI.Geometry3D;
using System.Windows.Media;
using System.Windows.Data;
using GALVENO.CalcCore;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Prezentuje informacije o armiranjem preseku u 3D
    /// </summary>
    public static partial class ReinfSectionResultsPresenter3D
    {
        /// <summary>
        /// Draws a bar along the x axis from the origin to length: an outline at each end and
        /// radial lines between them.
        /// </summary>
        private static Scene2D BuildSectionScene(double diameter, double length, Color color)
        {
            Scene2D scene = new Scene2D();
            scene.AddScene(CreateCircleOutline(diameter, color, false, color), 1, 0, default(Point));
            // The second outline is drawn at the origin like the first, then shifted by the
            // projected point (length, 0, 0).
            scene.AddScene(CreateCircleOutline(diameter, color, false, color), 1, 0, ProjectPoint(length, 0, 0));
            scene.AddScene(CreateRadialLines(diameter, color, length), 1, 0, default(Point));
            return scene;
        }

        /// <summary>
        /// Same drawing for a bar whose axis runs from the origin to an arbitrary end point instead
        /// of along x.
        /// </summary>
        private static Scene2D BuildSectionScene(double diameter, Point3D end, Color color)
        {
            Scene2D scene = new Scene2D();
            scene.AddScene(CreateCircleOutline(diameter, color, false, color), 1, 0, default(Point));
            scene.AddScene(CreateCircleOutline(diameter, color, false, color), 1, 0, ProjectPoint(end.X, end.Y, end.Z));
            scene.AddScene(CreateRadialLines(diameter, color, end), 1, 0, default(Point));
            return scene;
        }

        private static Scene2D CreateCircleOutline(double diameter, Color color, bool isFilled, Color fillColor)
        {
            Scene2D scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(color, 0);
            // A 10 degree step gives 36 vertices (0 to 350). The 1e-10 tolerance stops the loop
            // before 360, so the first vertex is not repeated, and the closed polyline joins the
            // last vertex back to the first.
            double step = 10;
            double angle = 0;
            IList<Point> points = new List<Point>();
            while (angle < 360 - 1e-10)
            {
                // The radius is diameter / 2. For example, diameter 20 at 90 degrees gives y ≈ 0
                // and z = 10.
                double y = diameter / 2 * Math.Cos(angle / 180 * Math.PI);
                double z = diameter / 2 * Math.Sin(angle / 180 * Math.PI);
                points.Add(ProjectPoint(0, y, z));
                angle += step;
            }

            // Only the filled variant passes a brush. Every call in this file passes false.
            if (isFilled)
                scene.AddPolyline(new Scene2D.Polyline(points, true, null), pen, new SolidColorBrush(fillColor), null);
            else
                scene.AddPolyline(new Scene2D.Polyline(points, true, null), pen, null);

            return scene;
        }

        private static Scene2D CreateRadialLines(double diameter, Color color, double length)
        {
            Scene2D scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(color, 0);
            // A 45 degree step gives eight lines, at 0, 45, and so on up to 315 degrees.
            double step = 45;
            double angle = 0;
            while (angle < 360 - 1e-10)
            {
                double y = diameter / 2 * Math.Cos(angle / 180 * Math.PI);
                double z = diameter / 2 * Math.Sin(angle / 180 * Math.PI);
                scene.AddLine(ProjectPoint(0, y, z), ProjectPoint(length, y, z), pen, null);
                angle += step;
            }
            return scene;
        }

        private static Scene2D CreateRadialLines(double diameter, Color color, Point3D end)
        {
            Scene2D scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(color, 0);
            double step = 45;
            double angle = 0;
            while (angle < 360 - 1e-10)
            {
                double y = diameter / 2 * Math.Cos(angle / 180 * Math.PI);
                double z = diameter / 2 * Math.Sin(angle / 180 * Math.PI);
                // Each line starts on the circle at the origin and ends at the same circle point
                // shifted by end. The lines therefore stay parallel to the bar axis and meet the
                // second outline.
                scene.AddLine(ProjectPoint(0, y, z), ProjectPoint(end.X, y + end.Y, z + end.Z), pen, null);
                angle += step;
            }
            return scene;
        }

        /// <summary>
        /// Prezentuje podatke o armiranju
        /// </summary>
        private static Scene2D CreateReinforcementScene(IReinforcedSection reinfSect, IReinforcedSectModel reinfSectModel,
            double scale, Scene2D ucScale, Scene2D verSpacScale, Scene2D anchScale, Scene2D horSpacScale, Scene2D reduceFactorsScale, Scene2D plsScale, bool isOtherDataPrinted)
        {
            Scene2D scene = new Scene2D();

            DrawSection(reinfSect, reinfSectModel, scale, scene, true, false, true);

            DrawRebars(reinfSect, reinfSectModel, scene, scale, true, false);

            // maxY starts at 0. If every top is below 0, captions are placed at 0.
            double maxY = 0;

            if (ucScale != null)
            {
                var rec = ucScale.BoundingBox;
                maxY = ViewUtils.GetTop(ref rec);
            }

            if (verSpacScale != null)
            {
                var rec = verSpacScale.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            if (anchScale != null)
            {
                var rec = anchScale.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            if (horSpacScale != null)
            {
                var rec = horSpacScale.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            if (reduceFactorsScale != null)
            {
                var rec = reduceFactorsScale.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            if (plsScale != null)
            {
                var rec = plsScale.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            if (scene != null)
            {
                var rec = scene.BoundingBox;
                maxY = Math.Max(maxY, ViewUtils.GetTop(ref rec));
            }

            // The first three scales go into ss and use the MaxIntValue converter with text 949.
            // The last three go into us and use the IntValue converter with text 963. JoinScenes
            // merges both lists, with empty titles.
            List<Scene2D> ss = new List<Scene2D>();
            List<Scene2D> us = new List<Scene2D>();
            // The begin text and the text 916 are added only when isOtherDataPrinted is true.
            // Otherwise empty strings are passed and AddLabel leaves those parts out.
            AddLabel(ucScale, scene, ss, StringResources.Traduj(949), string.Empty, isOtherDataPrinted ? CustomResource.IDC_StrBegTxt.Traduj() : string.Empty, Resources.Converters.MaxIntValueToMetricLengthConverter.GlobalInstance, maxY);
            AddLabel(verSpacScale, scene, ss, StringResources.Traduj(949), isOtherDataPrinted ? StringResources.Traduj(916) : string.Empty, string.Empty, Resources.Converters.MaxIntValueToMetricLengthConverter.GlobalInstance, maxY);
            AddLabel(anchScale, scene, ss, StringResources.Traduj(949), string.Empty, string.Empty, Resources.Converters.MaxIntValueToMetricLengthConverter.GlobalInstance, maxY);
            AddLabel(horSpacScale, scene, us, StringResources.Traduj(963), string.Empty, isOtherDataPrinted ? CustomResource.IDC_StrBegTxt.Traduj() : string.Empty, Resources.Converters.IntValueToMetricLengthConverter.GlobalInstance, maxY);
            AddLabel(reduceFactorsScale, scene, us, StringResources.Traduj(963), isOtherDataPrinted ? StringResources.Traduj(916) : string.Empty, string.Empty, Resources.Converters.IntValueToMetricLengthConverter.GlobalInstance, maxY);
            AddLabel(plsScale, scene, us, StringResources.Traduj(963), string.Empty, string.Empty, Resources.Converters.IntValueToMetricLengthConverter.GlobalInstance, maxY);
            return SceneDrawingUtils.JoinScenes(ss, us, string.Empty, string.Empty);
        }

        /// <summary>
        /// Prikazuje podatak o armiranju
        /// </summary>
        private static void AddLabel(Scene2D ucScale, Scene2D scene, IList<Scene2D> scenes, string leftString, string topString, string rightString, IValueConverter leftConv, double maxY)
        {
            // A null scale adds nothing, so that label is simply absent from the list.
            if (ucScale == null) return;

            double textSize = DrawingSettings.Current.TextSize;

            var txtSc = new Scene2D();

            var valueCuTxt = string.Empty;
            // The caption is built as top + separator (only if top is non-empty), then left, then
            // right, then the converter output. For example, top "" with left "L" and right "R"
            // gives "LR" followed by the converted value.
            if (topString.Length > 0)
                valueCuTxt += topString + CustomResource.IDC_sep.Traduj();

            valueCuTxt += leftString;
            valueCuTxt += rightString.Length > 0 ? rightString : string.Empty;

            // The converter always gets the value 1.0 with the IDC_CULength parameter. Its result
            // is cast to string, so a converter that returns a non-string would throw here.
            valueCuTxt += "" + (string)leftConv.Convert(1d, typeof(double), CustomResource.IDC_CULength, null) + "";

            txtSc.AddText(valueCuTxt, textSize,
                new Point(0, 0), 0, Scene2D.TextAlign.HBaseVBottom);

            // The same section scene instance is added to every label's combined scene, with the
            // scale drawn after it.
            Scene2D ss = new Scene2D();
            ss.AddScene(scene, 1, 0, default(Point));
            ss.AddScene(ucScale, 1, 0, default(Point));

            // The caption sits at the left edge of the combined scene, read before the caption is
            // added, and at the shared maxY. This keeps the captions of all labels at one height.
            ss.AddScene(txtSc, 1, 0, new Point(ss.BoundingBox.Left, maxY));

            scenes.Add(ss);
        }
    }
}
