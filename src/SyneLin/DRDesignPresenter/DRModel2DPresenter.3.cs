/*
 * Draws a wall model's bearing plates into a 2D scene in three passes that share one transform and
 * one set of colors. The first pass fills each permitted bearing plate region and, for the
 * selected part in edit mode, draws its member part. The second pass runs only in edit mode and
 * outlines the selected plate's geometry bounds when a matching component nonconformity exists.
 * The third pass draws outline lines for plates that are still under creation.
 */
using CI.BasicTypes;
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesign.CustomExtentions;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignPresenter.Presentation2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        private static void DrawBearingPlates(IDRModel2D dR3d, Scene2D scene2d,
            Scene2D scene2dBase, DRModel2DPresenterSetup setup)
        {

            // Nothing is drawn when both or no views are shown and section cutting is presented as
            // an axis.
            if ((setup.Present == DRModel2DViewType.Both ||
                    setup.Present == DRModel2DViewType.NONE) &&
                    setup.ShowSectionCutting2D == WallPresentType.Axis)
                return;

            Matrix transformMatrix = GetWallModelTransformMatrix(setup);
            // Every draw call below receives this same matrix.
            Matrix worldTransform = transformMatrix;
            // 2D configurations
            Color brushColor = GetWallColor(setup);
            Color brushColor2 = GetWallColor(setup);
            Color positionBrusher = ConfigPosition(setup);
            // Edit mode controls selection highlighting, the member part drawing and the whole
            // nonconformity pass.
            bool isEditViewMode = IsWallModelFor2D(setup);
            bool isNCVisible = false;

            foreach (var bearingPlate2D in dR3d.Wall.MemberParts.OfType<BearingPlate2D>())
            {
                if (IsCommandAllowed(DRDesignCmdTypes.CreateWallCommandGuid, bearingPlate2D.Nr, setup))
                {
                    // A plate is selected when its Nr equals setup.MemberPartIndex in edit mode,
                    // and it is then filled with the position color instead of the wall color.
                    bool isSelected = isEditViewMode && bearingPlate2D.Nr == setup.MemberPartIndex;
                    // An unselected plate is filled only when it is the model's under-creation
                    // member part.
                    if (isSelected || IsBearingPlateVisible(dR3d, bearingPlate2D))
                    {
                        DrawRegion2DToScene2DElement(worldTransform, bearingPlate2D, scene2d,
                            (isSelected ? ConfigPosition(setup) : brushColor),
                            brushColor2, setup.MatchMainWalleBrushes(), 0);
                    }

                    if ((bearingPlate2D.Nr == setup.MemberPartIndex) & isEditViewMode)
                    {
                        // The rectangular plate looked up by id takes precedence. Once its member
                        // part is drawn, continue skips the point-support lookup; for example, if
                        // index 3 resolves to such a plate, GetPointSupport(3) is never called.
                        var bearingPlate = dR3d.GetBearingPlateById(setup.MemberPartIndex) as IRectBearingPlateParam;
                        if (bearingPlate?.MemberPart2D != null)
                        {
                            DrawMemberPart2D(worldTransform, dR3d, scene2d, positionBrusher,
                                bearingPlate.MemberPart2D.Nr, bearingPlate.Index, false, isNCVisible, false, 0);
                            continue;
                        }

                        // This is the fallback: the member part of the bearing plate that belongs
                        // to the point support with the selected index.
                        var point_support = dR3d.GetPointSupport(setup.MemberPartIndex);

                        if (point_support?.BearingPlate?.MemberPart2D != null)
                            DrawMemberPart2D(worldTransform, dR3d, scene2d, positionBrusher,
                                point_support.BearingPlate.MemberPart2D.Nr,
                                point_support.BearingPlate.Index, false, isNCVisible, false, 0);
                    }
                }
            }

            if (isEditViewMode)
            {
                //draw bearing plate NCs
                var ncs = dR3d.GetNonconformitiesForViewIdx();
                // The outline is drawn only if at least one component nonconformity applies to the
                // wall's default view name.
                var res = ncs.ComponentNonconformity.Any(x => x.IsForWallAndSelectedMode(setup.WallDefaultViewName));

                if (res == true)
                {
                    var bearingPlate =
                        dR3d.GetBearingPlateById(setup.MemberPartIndex) as IRectBearingPlateParam;
                    if (bearingPlate != null)
                    {
                        // A null result skips the drawing. Otherwise the first tuple item is
                        // converted to a region and drawn in the position color, labelled with the
                        // plate name.
                        var nonConformity2d = BearingPlate2DPresenter.GeometryBounds(dR3d, bearingPlate);
                        if (nonConformity2d != null)
                        {
                            DrawRegion2DToScene2DElement(worldTransform, nonConformity2d.Item1.ToRegion2D(),
                                scene2d, ConfigPosition(setup), brushColor2, bearingPlate.Name, setup.MatchMainWalleBrushes(), null, 0);
                            if (bearingPlate.MemberPart2D != null)
                                DrawMemberPart2D(worldTransform, dR3d, scene2d, positionBrusher,
                                    bearingPlate.MemberPart2D.Nr, bearingPlate.Index, false, isNCVisible, false, 0);
                        }
                    }
                }
            }

            // Points and Lines
            if (setup.TypeDictionaryDrawFlags[typeof(BearingPlate2D)])
            {
                // The line pass runs only when drawing is enabled for the BearingPlate2D type.
                var bearingPlateIds = new List<int>();
                foreach (var bearingPlate2D in dR3d.Wall.MemberParts.OfType<BearingPlate2D>())
                {
                    var bearingPlate = dR3d.GetBearingPlateById(bearingPlate2D.Nr) as IRectBearingPlateParam;
                    var point_support = dR3d.GetPointSupport(bearingPlate2D.Nr);

                    // A line is drawn only for a plate without a point support that resolves to a
                    // rectangular plate, has an under-creation region, and whose index is not in
                    // bearingPlateIds.
                    if (point_support == null && bearingPlate != null &&
                            bearingPlate2D.UnderCreationRegion2d != null &&
                            !bearingPlateIds.Any(x => x == bearingPlate.Index))
                    {
                        // The outline uses the position color for the selected plate in edit mode
                        // and GetWallOcube5Color otherwise.
                        DrawLine2DToScene2DElement(worldTransform, scene2d,
                            IsWallModelFor2D(setup) && bearingPlate2D.Nr == setup.MemberPartIndex
                                ? ConfigPosition(setup)
                                : GetWallOcube5Color(),
                            bearingPlate2D.UnderCreationRegion2d.Outline, bearingPlate.Name, bearingPlate2D);
                    }
                }
            }
        }


        #region private functions

        private static bool IsBearingPlateVisible(IDRModel2D dr, BearingPlate2D bearingPlate)
        {
            // Reference equality is used, so only the exact instance held by the model counts, not
            // an equal-valued copy.
            return ReferenceEquals(dr.UnderCreationMemberPart2D, bearingPlate);
        }

        #endregion
    }
}
