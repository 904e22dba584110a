/*
 * Draws a wall-design model into 2D scenes in up to three passes, each switched by the setup:
 * structure geometry, then supports and loads, then section eccentricity lines. Each pass filters
 * the model's Model or Supports collection by item type and hands each match to a specialised draw
 * helper. Most output goes into buildedScene, while exist-data outlines and line supports also
 * receive the second scene. The transform matrix, highlight colour, font size and height scale are
 * computed once per call and shared by every item, and a PresenterState carrying the setup decides
 * which section modifiers count as active.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.DRDesign;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.Common;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Fills buildedScene from drMod.Item2 and uses scene only as the target for exist-data
        /// outlines and line supports.
        /// </summary>
        private static void PresentModel(IDRModel2D drMod, Scene2D buildedScene, Scene2D scene, DRModel2DPresenterSetup setup)
        {
            // The state is read only in the section pass, where its MatchesSetup tests modifier
            // items against this setup.
            var state = new PresenterState();
            state.Setup = setup;
            var matrix = GetMatrix(setup);
            var drm = drMod.Item2;
            var drColor = GetDRColor(setup);
            if (setup.StructureVisible)
            {
                // Connection lines are drawn without any further filter, unlike plain lines and
                // points below.
                foreach (var slab in drm.Model.Where<SolverData>(x => x is ConnectionLine2D))
                {
                    drawDRConnectionLine(matrix, (slab as ConnectionLine2D), buildedScene);
                }
                foreach (var slab in drm.Model.Where<SolverData>(x => x is Line2D))
                {
                    // A line is drawn only when CanCreateLineSupport accepts it, and
                    // HasMatchingSupport tells the helper whether a support already sits on it.
                    if (CanCreateLineSupport(drm, (slab as Line2D), setup))
                    {
                        drawDRLine(drm, (slab as Line2D),
                            buildedScene, setup, HasMatchingSupport(drMod, (slab as Line2D), setup));
                    }
                }
                // The height scale depends only on the model, so it is computed once and shared by
                // every point mark.
                var heightScale = getHeightScale(drm);
                foreach (var slab in drm.Model.Where<SolverData>(x => x is Point2D))
                {
                    if (isShowDRPoint(drMod, (slab as Point2D), setup))
                    {
                        DrawMemberMarks(drm, (slab as Point2D), heightScale, buildedScene);
                    }
                }
            }
            if (setup.SupportsVisible)
            {
                // True when either distributed or support parameters are shown, which makes the
                // support whose type equals SelectedNodeType the highlighted one.
                var showDistributedParameters = isShowDistributedParameters(setup)
                    || isShowSupportParameters(setup);
                var fontSize = getFontSize(drm);
                // Parametric supports are skipped unless ShowParametricSupports is set, and all
                // other origins always pass.
                foreach (var node in drm.Supports
                    .OfType<PointSupport2D>()
                    .Where(x => (x.ItemOrigin != ItemOrigin.Parametric
                        || setup.ShowParametricSupports)))
                {
                    if (IsCommandAllowed(DRDesignCmdTypes.CreateWallCommandGuid, node.Type, setup))
                    {
                        var isDistributedSupportWithSelect = showDistributedParameters
                            && node.Type == setup.SelectedNodeType;
                        // A highlighted support takes the design colour, and every other support
                        // takes the exist colour.
                        var existColor = isDistributedSupportWithSelect
                            ? GetDRColor(setup)
                            : setup.GetExistColor();
                        // Transparency is applied only when IsGreater reports the setup value
                        // above zero, so a zero setting leaves the colour opaque.
                        existColor = setup.Transparency.IsGreater(0d, 0.001)
                            ? existColor.WithTransparency(setup.Transparency)
                            : existColor;
                        // Each node gets its own scene, so the boundary read below measures only
                        // this node's drawing.
                        var drawScene = Scene2D.Create();
                        if (node is DistributedPointSupport2D)
                        {

                            drawDistributedSupport(matrix,
                                drMod,
                                (node as DistributedPointSupport2D),
                                drawScene,
                                setup,
                                fontSize,
                                existColor,
                                isDistributedSupportWithSelect);
                            // Nodal results or support setup are drawn only for the highlighted
                            // distributed support, and only when the model returns a parameter
                            // whose GetNodalResultsFromParametr is set.
                            if (isDistributedSupportWithSelect)
                            {
                                var param = drMod.Item2.GetPointSupportDistributedParam(node.Type);
                                if (param != null)
                                {
                                    if (param.GetNodalResultsFromParametr != null)
                                    {
                                        if (param.HasNodalResults)
                                        {
                                            // The results overlay is drawn in non-report mode,
                                            // straight into buildedScene rather than the node's
                                            // scene.
                                            var isReport = false;
                                            drawDRNodeAttributeResult(matrix,
                                                drMod,
                                                buildedScene,
                                                existColor,
                                                param.GetNodalResultsFromParametr.Type,
                                                param.SelectedNodePartResultType,
                                                false,
                                                isReport,
                                                false,
                                                0);
                                        }
                                        else
                                        {
                                            // The as-cast passes null to the helper when the
                                            // parameter's item is not a MemberPart2D.
                                            drawSupport2dSetup(drMod,
                                                buildedScene,
                                                setup,
                                                param.GetNodalResultsFromParametr as MemberPart2D,
                                                param.Position);
                                        }
                                    }
                                }
                            }
                        }
                        else if (isDistributedSupportWithSelect
                            || isShowDRTopology(drMod, node))
                        {
                            drawNode(matrix,
                                drm,
                                node,
                                drawScene,
                                fontSize,
                                existColor);
                        }
                        var itemBoundary = drawScene.ItemContentBoundary;
                        // An empty boundary means nothing was drawn, so neither the scene item nor
                        // the exist outline is added.
                        if (!itemBoundary.IsEmpty)
                        {
                            // The node object is attached to the added item, so the drawn content
                            // stays tied back to its support.
                            var sceneItem = buildedScene.AddScene2DItem(drawScene, 1, 0, new System.Windows.Point(), "", node, "");
                            // Exist outlines are drawn into the second scene, around the node's
                            // drawn boundary, only when pModIsAssignableFrom accepts the
                            // distributed support type.
                            if (pModIsAssignableFrom(setup, typeof(DistributedPointSupport2D)))
                            {
                                var drawScaleTmp = matrix;
                                var drawSceneTmp = scene;
                                Color existColorTmp;
                                if (isDistributedSupportWithSelect)
                                {
                                    existColorTmp = drColor;
                                }
                                else
                                {
                                    // A support that is not highlighted still gets an outline, but
                                    // in the transparent colour, so its area exists without being
                                    // seen.
                                    existColorTmp = getTransparentColor();
                                }
                                drawItemExistData(drawScaleTmp,
                                    drawSceneTmp,
                                    existColorTmp,
                                    drawScene.ItemContentBoundary,
                                    node.Id,
                                    (object)node);
                            }
                        }

                    }
                }

                foreach (var support in drm.Supports.Where(x => x is LineSupport2D))
                {
                    if (IsCommandAllowed(DRDesignCmdTypes.CreateLineSupportCommandGuid, support.Type, setup))
                    {
                        var isSelected = showDistributedParameters
                            && support.Type == setup.SelectedNodeType;
                        // Line-support parameters are fetched only for the highlighted support and
                        // only when distributed parameters are shown, so showing support
                        // parameters alone leaves them null.
                        ILineSupportParam lineParams = !isSelected || !isShowDistributedParameters(setup)
                            ? null
                            : drMod.GetLineSupportParam(setup.SelectedNodeType);
                        IPolyLine2D polyLine = (support as LineSupport2D).Line.GetGeometry();
                        if (isSelected && lineParams != null)
                        {
                            // The highlighted support is drawn along the geometry derived from its
                            // parameters instead of its own line.
                            polyLine = drMod.GetLineSupportGeometry(lineParams, false);
                        }
                        drawLineSupport(drMod,
                            buildedScene,
                            scene,
                            lineParams,
                            support as LineSupport2D,
                            polyLine,
                            setup,
                            fontSize,
                            isSelected);
                    }
                }

                // Loads and the two support collections are drawn after the loops, using the same
                // scenes and font size.
                drawDRLoads(drMod, buildedScene, setup, fontSize);
                DrawPointSupports(drMod, buildedScene, scene, setup, fontSize);
                DrawLineSupports(drMod, buildedScene, scene, setup, fontSize);
            }
            // The section pass is skipped when isShowResultsNotVisualPar accepts the results
            // setting or the visualisation is Axis.
            if (!isShowResultsNotVisualPar(setup.Results)
                && setup.Visualization != WallPresentType.Axis)
            {
                foreach (var lineshelion in drMod.Item2.Model.OfType<Line2D>()
                    .Where(line => line.GetGeometry() != null))
                {
                    var len = lineshelion.GetGeometry().Length;
                    // Lines whose length IsGreater does not place above 0.001 are ignored.
                    if (len.IsGreater(0.001, 1e-10))
                    {
                        if (lineshelion.HasAttribute<Section1DAttribute>())
                        {
                            var thickAttribute = lineshelion.GetAttribute<Section1DAttribute>();
                            if (thickAttribute != null)
                            {
                                // A line for which getEccentricLine returns null gets no
                                // eccentricity drawing.
                                var line = getEccentricLine(lineshelion.GetGeometry());
                                if (line != null)
                                {
                                    // A section is active only when distributed parameters are
                                    // shown and at least one modifier item matches the setup
                                    // through the shared state.
                                    var isActive = isShowDistributedParameters(setup)
                                        && thickAttribute.Modifier != null
                                        && thickAttribute.Modifier.Items.Any(state.MatchesSetup);
                                    // Active sections use the design colour with width -0.0015,
                                    // and all others use black with width -0.001.
                                    var blackPen = Scene2D.Pen.Create(isActive ? GetDRColor(setup) : Colors.Black,
                                        isActive ? -0.0015 : -0.001);

                                    draw1DSectionExcentricity(buildedScene,
                                          matrix,
                                          line,
                                          blackPen,
                                          null,
                                          true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
