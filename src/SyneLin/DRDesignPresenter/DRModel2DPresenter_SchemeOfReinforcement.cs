/*
 * Builds the wall reinforcement scheme for a flat model: the models in innerGroup are grouped by
 * EntityID, and each group gets one ReinforcementNetWall2DVM appended to the caller's
 * reinforcementVMs list. For each group, the arm data of its first bar supplies a reference
 * direction, its normal, the net length, paired length and width values and a material. The
 * group's bars are then split into vertical ones (parallel to that direction) and horizontal ones.
 * Only when a vertical bar carries reinforcementID are three vertical copies, and possibly three
 * horizontal copies and a contour, drawn into the scene and collected for the view model.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.PresentationStrategy.Model2D;
using CI.PresentationStrategy.Utils;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Calculator;
using SyneLin.DRDesignPresenter.ObjectsVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.GraphicModel;
using CI.PresentationStrategy;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Vector = System.Windows.Vector;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.DRDesignPresenter
{
#pragma warning disable 1591
    public static partial class DRModel2DPresenter
    {
        public sealed partial class DRModel2DPresenter_SchemeOfReinforcement
        {
            #region Схема армирования

            /// <summary>
            /// Заполнение схемы армирования в плоской модели
            /// </summary>
            /// <param name="model">Модель</param>
            /// <param name="scene">Сцена</param>
            /// <param name="par">Параметры отображения</param>
            /// <param name="innerGroup">Внутренняя группа, которая содержит в себе конструктивные элементы</param>
            /// <param name="reinforcementID">Идентификатор армирования</param>
            /// <param name="reinforcementVMs">Список моделей представления сеток армирования</param>
            private void BuildReinforcementWalls(IDRModel2D model, Scene2D scene, DRModel2DPresenterSetup par,
            Model2DGroup innerGroup, int reinforcementID, List<ReinforcementNetWall2DVM> reinforcementVMs)
            {
                // Every model in a group shares one EntityID, so a group can contain the bar with
                // reinforcementID only when its key equals reinforcementID.
                var mergedGroups = innerGroup.AllModels2DInGroup().GroupBy(arg => arg.EntityID);
                // These two lists are declared outside the group loop and cleared at the start of
                // each group, so the checks on Count below see only the current group's bars.
                List<Reinforcement2D>
                    horizontalReinforcements = new List<Reinforcement2D>();
                List<Reinforcement2D>
                    verticalReinforcements = new List<Reinforcement2D>();

                foreach (IGrouping<int, ModelBase> group in mergedGroups)
                {
                    horizontalReinforcements.Clear();
                    verticalReinforcements.Clear();
                    // These stay 0 and material stays empty when no arm is found for the group's
                    // first model, and the view model is still built from them.
                    double firstWidth = 0,
                        lastWidth = 0,
                        firstLength = 0,
                        lastLength = 0;
                    double netLength = 0;
                    String material = String.Empty;
                    var horReinforcementsMerge = new List<Reinforcement2D>();
                    var verReinforcementsMerge = new List<Reinforcement2D>();
                    // The group's first model is the reference for direction, length, width and
                    // material of the whole group.
                    var referenceReinforcement = group.FirstOrDefault() as Reinforcement2D;

                    Vector3D referencePlace = new Vector3D();
                    Vector3D referenceNormal = new Vector3D();

                    var arm = GetArmFromObject(model, referenceReinforcement);
                    if (arm != null)
                    {
                        referencePlace = new Vector3D(arm.DirectionX, arm.DirectionY, 0);
                        // The normal is the reference direction turned a quarter turn about the Z
                        // axis. It later gives addY, the offset direction for the side vertical
                        // bars.
                        referenceNormal = referencePlace.ToVector3D()
                            .RotateAroundVectorToRad(new CI.Geometry3D.Vector3D(0, 0, 1), Math.PI / -2).ToMediaVector3D();
                        netLength = arm.Length;
                        int segmentIndex = 0;
                        // StraightenLocation returns a pair: X becomes firstLength and Y becomes
                        // lastLength. When Y is zero within 1e-6, X is used for both, so (200, 0)
                        // gives 200 and 200. segmentIndex is passed by ref and carries into the
                        // width call below.
                        var ptLoc = Geom2DUtils.StraightenLocation(arm.GetPlace(), 1, ref segmentIndex, null);
                        firstLength = ptLoc.X;
                        lastLength = (ptLoc.Y.IsZero(1.0E-06)
                            ? ptLoc.X
                            : ptLoc.Y);
                        // Widths follow the same rule as lengths: a zero Y repeats X.
                        var locWidth = Geom2DUtils.StraightenLocation(arm.GetTransverseDirection(), 1, ref segmentIndex, null);
                        firstWidth = locWidth.X;
                        lastWidth = (locWidth.Y.IsZero(1.0E-06) ? locWidth.X : locWidth.Y);
                        // Without diameter data the group material stays empty.
                        if (arm.DiameterData != null)
                        {
                            material = arm.DiameterData.Material;
                        }
                        else
                        {
                            material = String.Empty;
                        }
                    }

                    foreach (ModelBase item in group)
                    {
                        var rebar = item as Reinforcement2D;
                        var currentPolyLine3D = DrDesign2DPresenter.GetPolyLine3D(rebar.GetPolyLine());
                        Vector3D curentPlaceVector = new Vector3D();
                        // The placement vector stays the zero vector when the polyline is missing
                        // or has no segments, and then only the parallel test below decides its
                        // side.
                        if (currentPolyLine3D != null)
                        {
                            if (currentPolyLine3D.GetAllSegments().Any())
                            {
                                curentPlaceVector = currentPolyLine3D.GetAllSegments().FirstOrDefault().PlacementVectorNormalized();
                            }
                        }
                        // Bars without a polyline are left out of both lists. Others whose first
                        // segment is parallel to the reference direction (tolerance 1e-8) count as
                        // vertical, and every remaining bar counts as horizontal.
                        if (rebar.GetPolyLine() != null)
                        {
                            if (curentPlaceVector.IsParallelTo(referencePlace, 1e-8))
                            {
                                verticalReinforcements.Add(rebar);
                            }
                            else
                            {
                                horizontalReinforcements.Add(rebar);
                            }
                        }
                    }

                    // The contour pen is built once per group, whether or not a contour is drawn.
                    var colorWall = par.Settings.StructureDetailContourColor;
                    var countourWidth = -0.00035;
                    var countourPen = CreateObjectsPen(colorWall, countourWidth);

                    var displayed3dWidth = -0.001;
                    countourPen.DisplayWidth3d = displayed3dWidth;

                    if (verticalReinforcements.Exists(arg => arg.EntityID == reinforcementID))
                    {
                        // The border bar is the vertical bar whose EntityID equals
                        // reinforcementID. Its Length and polyline are used right away, so this
                        // block runs only when such a bar exists in the list.
                        var borderReinforcement = verticalReinforcements.Find(arg => arg.EntityID == reinforcementID);
                        // When the border bar's length does not match firstLength within 1e-5,
                        // lengths and widths are swapped together so that first values belong to
                        // the border bar's direction. For example, first 300 and last 200 with a
                        // border length of 200 become first 200 and last 300, with widths swapped
                        // likewise.
                        if (!Geom2DUtils.AreEqual(borderReinforcement.Length, firstLength, 1e-05))
                        {
                            (firstLength, lastLength) = (lastLength, firstLength);
                            (firstWidth, lastWidth) = (lastWidth, firstWidth);
                        }
                        Color color = par.Settings.StructureDetailDimensionsColor;
                        // addX runs along the reference direction and addY along its normal. They
                        // are the translation directions for the horizontal and vertical side
                        // copies.
                        Vector addX = new Vector(referencePlace.X, referencePlace.Y);
                        Vector addY = new Vector(referenceNormal.X, referenceNormal.Y);
                        // The extension amount scales with lastWidth over the border bar's length.
                        // For example, lastWidth 0.2 and length 4 give 0.2 * 4 / 4 = 0.2.
                        double scaleforRebar = lastWidth * 4 / borderReinforcement.GetPolyLine().Length;
                        var pl1 = Calculaters.ExtendByDelta(borderReinforcement.GetPolyLine(), scaleforRebar);
                        // The central vertical copy uses the extended polyline and firstLength. It
                        // is drawn without bar ends and in the dimensions colour, not the bar's
                        // own.
                        var node1 = Reinforcement2D.CreateReinforcement2D(pl1, firstLength, borderReinforcement.Material,
                            borderReinforcement.Diameter);
                        Func<bool> isVisible = model.CreateTypeVisibilityPredicate(node1.GetType());
                        DrawReinforcementRepresentation2D(default(Matrix), node1, scene, false, color,
                            par.Settings.StructureDetailBarCornerRoundingValue,
                            BarEndsDrawingType.NoDraw, false, isVisible, false);
                        verReinforcementsMerge.Add(node1);
                        // The side copies are extended by a further 0.75 mm, converted with
                        // MmToForgeUnits, beyond pl1.
                        var scale = 0.75.MmToForgeUnits();
                        var pl2 = Calculaters.ExtendByDelta(pl1, scale);
                        // node2 and node3 are shifted by plus and minus firstWidth along the
                        // normal. Together with node1 they give a centre line and two side lines.
                        var node2 = Reinforcement2D.CreateReinforcement2D(pl2.Translate(addY, firstWidth), firstLength,
                            borderReinforcement.Material, borderReinforcement.Diameter);
                        isVisible = model.CreateTypeVisibilityPredicate(node2.GetType());
                        DrawReinforcementRepresentation2D(default(Matrix), node2, scene, false, color, par.Settings.StructureDetailBarCornerRoundingValue,
                            BarEndsDrawingType.NoDraw, false, isVisible, false);
                        verReinforcementsMerge.Add(node2);
                        var node3 = Reinforcement2D.CreateReinforcement2D(pl2.Translate(addY, -firstWidth),
                            firstLength,
                            borderReinforcement.Material, borderReinforcement.Diameter);
                        isVisible = model.CreateTypeVisibilityPredicate(node3.GetType());
                        DrawReinforcementRepresentation2D(default(Matrix), node3, scene, false, color, par.Settings.StructureDetailBarCornerRoundingValue,
                            BarEndsDrawingType.NoDraw, false, isVisible, false);
                        verReinforcementsMerge.Add(node3);

                        // The horizontal copies and the contour are drawn only when the group has
                        // at least one horizontal bar. Otherwise horReinforcementsMerge stays
                        // empty.
                        if (horizontalReinforcements.Count > 0)
                        {
                            var pl3 = Calculaters.GetPerpendicularPolyLine(borderReinforcement.GetPolyLine());
                            // The horizontal copies take the material of the first horizontal bar
                            // but the diameter of the border bar.
                            var horMaterial = horizontalReinforcements.FirstOrDefault().Material;
                            var curdDiametr = borderReinforcement.Diameter;
                            // Here the extension uses firstWidth, while the vertical copies used
                            // lastWidth, and it is divided by the border bar's length rather than
                            // by pl3's length.
                            double scaleforHorRebar = firstWidth * 4 / borderReinforcement.GetPolyLine().Length;
                            var pl4 = Calculaters.ExtendByDelta(pl3, scaleforHorRebar);

                            // The central horizontal copy runs perpendicular to the border bar and
                            // carries lastLength.
                            var node4 = Reinforcement2D.CreateReinforcement2D(pl4, lastLength, horMaterial, curdDiametr);
                            isVisible = model.CreateTypeVisibilityPredicate(node4.GetType());
                            DrawReinforcementRepresentation2D(default(Matrix), node4, scene, false, color, par.Settings.StructureDetailBarCornerRoundingValue,
                                BarEndsDrawingType.NoDraw, false, isVisible, false);
                            horReinforcementsMerge.Add(node4);
                            var scale2 = 0.75.MmToForgeUnits();
                            var pl5 = Calculaters.ExtendByDelta(pl4, scale2);
                            // node5 and node6 are shifted by plus and minus lastWidth along the
                            // reference direction, mirroring the vertical side copies.
                            var node5 = Reinforcement2D.CreateReinforcement2D(pl5.Translate(addX, lastWidth), lastLength, horMaterial,
                                curdDiametr);
                            isVisible = model.CreateTypeVisibilityPredicate(node5.GetType());
                            DrawReinforcementRepresentation2D(default(Matrix), node5, scene, false, color,
                                par.Settings.StructureDetailBarCornerRoundingValue,
                                BarEndsDrawingType.NoDraw, false, isVisible, false);
                            horReinforcementsMerge.Add(node5);
                            var node6 = Reinforcement2D.CreateReinforcement2D(pl5.Translate(addX, -lastWidth), lastLength,
                                horMaterial, curdDiametr);
                            isVisible = model.CreateTypeVisibilityPredicate(node6.GetType());
                            DrawReinforcementRepresentation2D(default(Matrix), node6, scene, false, color,
                                par.Settings.StructureDetailBarCornerRoundingValue,
                                BarEndsDrawingType.NoDraw, false, isVisible, false);
                            horReinforcementsMerge.Add(node6);

                            // The contour is drawn from the extended central vertical and
                            // horizontal polylines, pl1 and pl4.
                            Calculaters.DrawContour(pl1, pl4, scene, countourPen);
                        }
                    }

                    // Both materials are null when their lists are empty, for example in any group
                    // that does not hold the border bar.
                    var materialHor = horReinforcementsMerge.FirstOrDefault()?.Material;
                    var materialVer = verReinforcementsMerge.FirstOrDefault()?.Material;

                    // A view model is added for every group, including groups with empty copy
                    // lists. netLength and material come from the arm, not from the drawn copies.
                    var scheme = new ReinforcementNetWall2DVM(horReinforcementsMerge, verReinforcementsMerge, firstWidth,
                        lastWidth,
                        materialVer, materialHor, netLength, material);
                    reinforcementVMs.Add(scheme);
                }
            }

            #endregion
        }
    }
}
