/*
 * Draws a 2D design model into a Scene2D: filled-dot markers where member parts connect at a
 * point, cut lines, and reinforcement. DrawModel puts the presenter setup into a DrawContext and
 * derives the canvas matrix and the single-part flag from it. It then draws ordinary reinforcement
 * items. In single-part mode it also draws the reinforcement that matches the setup, and as a last
 * resort the reinforcement attached to a matching nonconformity. DrawMemberMarks and DrawCutLine
 * first adapt their geometry to the member's connection parts, then add the result to the given
 * scene.
 */
namespace SyneLin.DRDesignPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using CI.PresentationStrategy;
    using CI.SceneDrw2D;
    using SyneLin.DRDesign;
    using SyneLin.DRDesign.Nonconformity;
    using SyneLin.DRDesignCalculator;

    /// <summary>
    /// Presents the 2D model in a scene.
    /// </summary>
    public static partial class DRModel2DPresenter
    {

        #region Private methods

        /// <summary>
        /// Draws the markers of the member parts connected in a point.
        /// </summary>
        /// <param name="member">The member</param>
        /// <param name="point">The point</param>
        /// <param name="markRadius">The marker radius</param>
        /// <param name="scene">The scene</param>
        private static void DrawMemberMarks(DRMember2D member, Point2D point, double markRadius, Scene2D scene)
        {
            // A missing point draws nothing.
            if (point == null)
            {
                return;
            }

            // A null or empty result adds no marker.
            var connectedParts = point.AdaptPointsForConnectionPart(member, true);

            if (connectedParts != null)
            {
                if (connectedParts.Count > 0)
                {
                    // Each connected part gets its own child scene holding the same marker, named
                    // "point / part", so a point N1 joined to part P2 gives a child named "N1 /
                    // P2".
                    foreach (var connectedPart in connectedParts)
                    {
                        var mark = new Scene2D();
                        mark.AddMarker(point.Position, Scene2D.MarkShape.FilledDot, markRadius, ApplicationExtender.NodeBrush, point);

                        scene.AddChild(mark, 1d, 0d, default(Point), string.Format("{0} / {1}", point.Name, connectedPart.Key.Name), point, "");
                    }
                }
            }
        }

        /// <summary>
        /// Draws the cut line.
        /// </summary>
        /// <param name="canvasMatrix">The canvas matrix</param>
        /// <param name="member">The member</param>
        /// <param name="cutLine">The cutting line</param>
        /// <param name="scene">The scene</param>
        private static void DrawCutLine(Matrix canvasMatrix, DRMember2D member, CutLine2D cutLine, Scene2D scene)
        {
            // A cut line without lines draws nothing.
            if (cutLine == null || cutLine.Lines == null)
            {
                return;
            }

            var points = cutLine.AdaptPointsForConnectionPart(member);

            var cutLinePen = new Scene2D.Pen(ApplicationExtender.BasicLineColor, -0.0002);

            // The cut line's name labels the connection lines it produces.
            DrawConnectionLines(canvasMatrix, scene, points, cutLinePen, cutLine, cutLine.Name);
        }

        /// <summary>
        /// Draws the reinforcement of the model.
        /// </summary>
        /// <param name="drModel">The model</param>
        /// <param name="scene">The scene</param>
        /// <param name="setup">The presenter setup</param>
        /// <param name="isSinglePartView">if set to <c>true</c> no reinforcement or coordinate system is treated as visible</param>
        private static void DrawModel(IDRModel2D drModel, Scene2D scene, DRModel2DPresenterSetup setup, bool isSinglePartView)
        {
            var context = new DrawContext();
            context.Setup = setup;
            var canvasMatrix = GetCanvasSinglePartMatrixWeb(context.Setup);
            var isSinglePart = IsDRModelSinglePart(context.Setup);
            var isSelected = false;

            // In single-part view both lists are empty, so no reinforcement is skipped by index
            // and no bar ends are suppressed.
            var reinforcementsVisibility = isSinglePartView ? new List<int>() : GetDRModelVisibleReinforcementsIndexes(drModel);
            var coordinateSystemVisibility = isSinglePartView ? new List<int>() : GetDRModelVisibleCoordinateSystemsIndexes(drModel);

            IEnumerable<IReinforcement2D> reinforcements;
            bool drawNonconformity;

            if (context.Setup.DrawReinforcement)
            {
                foreach (var reinforcement in drModel.GetReinforcement2DDictionary().GetAllValues())
                {
                    var item = new ReinforcementItem();
                    item.Reinforcement = reinforcement;
                    var index = item.Reinforcement.GetId();

                    // A reinforcement is drawn here only if its index is not in the list from
                    // GetDRModelVisibleReinforcementsIndexes and it is not listed in HiddenItems.
                    // In single-part mode, it is also skipped when it is the active one. For
                    // example, with active index 5, both index 5 and index 20005 are skipped here,
                    // while 20006 is drawn.
                    if (!reinforcementsVisibility.Contains(index)
                        && (context.Setup.HiddenItems == null || !context.Setup.HiddenItems.Any(item.MatchesReinforcementTuple))
                        && (!isSinglePart || index != context.Setup.ActiveReinforcementIndex)
                        && (index <= 20000 || !isSinglePart || index - 20000 != context.Setup.ActiveReinforcementIndex))
                    {
                        var isReinforcementSelected = drModel.CreateSelectionCheck(index);
                        // Bar ends are not drawn for reinforcement whose index appears in the
                        // coordinate-system list; otherwise the setup's drawing type applies.
                        CreateReinforcement2DSceneItem(canvasMatrix, item.Reinforcement, scene, false, GetReinforcementSegmentData(item.Reinforcement, context.Setup), GetDRModelPart1DesignLoad(context.Setup), coordinateSystemVisibility.Contains(index) ? BarEndsDrawingType.NoDraw : context.Setup.BarEndsDrawingType, isSinglePart, isReinforcementSelected, context.Setup.UseCalculationResults);
                    }
                }
            }

            // Outside single-part mode this stays null and nothing more is drawn here. Inside it,
            // reinforcement matching the setup is drawn, and the offset match is tried only when
            // there is none.
            reinforcements = isSinglePart ? drModel.GetReinforcement2DDictionary().GetAllValues().Where(context.IsReinforcementOfSetup) : null;
            if (reinforcements != null && reinforcements.Any())
            {
                DrawReinforcements(drModel, scene, context.Setup, reinforcements, isSelected, isSinglePart);
            }
            else
            {
                reinforcements = isSinglePart ? drModel.GetReinforcement2DDictionary().GetAllValues().Where(context.IsReinforcementOffsetOfSetup) : null;
                if (reinforcements != null && reinforcements.Any())
                {
                    DrawReinforcements(drModel, scene, context.Setup, reinforcements, isSelected, isSinglePart);
                }
            }

            // The nonconformity path runs only in single-part mode, when some nonconformity
            // matches the setup and no reinforcement satisfies IsReinforcementSetupAlt.
            drawNonconformity = isSinglePart && drModel.GetDRModelNonConformityDictionary().GetAllValues().Any(context.IsReinforcementNonconformityOfSetup);
            drawNonconformity = drawNonconformity ? !drModel.GetReinforcement2DDictionary().GetAllValues().Any(context.IsReinforcementSetupAlt) : drawNonconformity;

            if (drawNonconformity)
            {
                var nonconformity = isSinglePart ? drModel.GetDRModelNonConformityDictionary().GetAllValues().FirstOrDefault(context.IsReinforcementNonconformityAlt) : null;
                // Only the first nonconformity passing IsReinforcementNonconformityAlt is used,
                // and only if its reinforcement is a Reinforcement2D; otherwise nothing is drawn.
                var nonconformityReinforcements = nonconformity?.Reinforcement is Reinforcement2D reinforcement2D
                    ? new List<Reinforcement2D> { reinforcement2D }
                    : null;

                if (nonconformityReinforcements != null && nonconformityReinforcements.Count > 0)
                {
                    // isSelected is still false here, so reinforcement drawn along these
                    // single-part paths is passed to DrawReinforcements as unselected.
                    DrawReinforcements(drModel, scene, context.Setup, nonconformityReinforcements, isSelected, isSinglePart);
                }
            }
        }
        #endregion
    }

}
