/*
 * Builds 2D result scenes for a plane model, as part of the editor class. InputResultSectionsScene
 * draws the model and overlays each user-defined result section as a line clipped to the scene's
 * bounding rectangle, with a direction arrow and a start mark. CheckResultsSceneSummary picks one
 * summary check group, writes its item type back into the drawing setup, and routes to the SLS,
 * ULS or reaction scene according to the setup's summary type. CheckResultsSceneSummaryULS loads
 * envelope results and stores the prepared concrete, reinforcement, tendon and bond scene
 * dictionaries in class fields that other members of the class share. It then paints either strain
 * semaphores or strut-and-tie stress colours, together with legends and optional extreme-value
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Math.Region;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using Point = System.Windows.Point;
using DRDDrModel2D = SyneLin.DRDesign.DRModel2D;
using DRDDrComponent2D = SyneLin.DRDesign.DrComponent2D;
using DRDDrMember2D = SyneLin.DRDesign.DRMember2D;
using DRDMarkLabel2D = SyneLin.DRDesign.MarkLabel2D;
using CI.Geometry2D;
using GALVENO.UI.Presentation2D;
using CITextType = CI.DataModel.TextType;
using WPoint = System.Windows.Point;
using CI.Design2D;
using WVectort = System.Windows.Vector;
using GALVENO.UI.Graph.Table2D;
using GALVENO.UI.Graph.Table2D.ModelTable;
using System.Windows.Media;
using GALVENO.UI.Presentation2D.ModelPresenter;
using WPoint3D = System.Windows.Media.Media3D.Point3D;
using CI.GiCL2D;
using CI.GraphicModel;
using GALVENO.UI.Graph.Table2D.MembPartTables;
using WMatrix = System.Windows.Media.Matrix;
using DRDInternalForcesAsList = SyneLin.DRDesign.InternalForcesAsList;
using CI.GraphicModel.Strategy.RegionStrategy;
using Isoband = CI.GraphicModel.Strategy.RegionStrategy.Isoband;
using colors = System.Windows.Media.Colors;
using CI.Common.UnitConverters;
using GALVENO.UI.Graph.Table2D.ReinfTendonTables;
using GetPointPropertyFunc = System.Func<SyneLin.DRDesign.SectionPointResult, double>;
using PropertyInfo=CI.DataModel.PropertyInfo;
using CI.DataModel;
using GALVENO.UI.Graph.Table2D.FormResultTable;
using SyneLin.DRDesign.ResultData;
using System.Windows.Controls;
using GALVENO.UI.Graph.Table2D.StabilityTable;
using GALVENO.UI.Graph.Table2D.SummResultTable;
using GALVENO.UI.Graph.Table2D.UIPropertyControllers;
using AdditionalData = SyneLin.DRDesign.AdditionalData;

#nullable disable
namespace DRDModeler.DRDPlugIn;

public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
{
    /// <summary>
    /// A null model gives an empty scene. Otherwise the model is drawn without reinforcement,
    /// loads, supports, fill or item names, with the grid shown and calc case 0. Each section whose
    /// direction vector has non-zero length is then drawn in red.
    /// </summary>
    public Scene2D InputResultSectionsScene(IDRModel2D model2D, IList<ResultData.SectionResultSettings> resultSections, PaletteSettingData paletteSetting)
    {
        if (model2D is null)
            return new Scene2D();

        var presenterSetup = CreateModel2DPresenterSetup(null, paletteSetting);
        presenterSetup.DrawReinforcement = false;
        presenterSetup.DrawInputLoad = false;
        presenterSetup.ActualCalcCase = 0;
        presenterSetup.LabelModelItemName = false;
        presenterSetup.FillRegion = false;
        presenterSetup.DrawGrid = true;
        presenterSetup.TypeIdentStr = "drdResults";
        presenterSetup.DrawHangingAsReinforcement = true;
        presenterSetup.DrawSupports = false;
        presenterSetup.ReinforcementResultDiameter = true;

        var outputScene = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);

        // The overlay needs at least one section and a non-empty scene, because the clipping
        // rectangle is built from the scene bounds.
        if (resultSections != null && resultSections.Count > 0 && !outputScene.IsEmpty)
        {
            // Closed rectangle through the four corners of the scene bounds, ending back at
            // BottomLeft. Each section's infinite line is cut against it so that the drawn line
            // spans the whole model.
            PolyLine2D bodyShape = new PolyLine2D();
            bodyShape.StartPoint = (IdaComPoint2D)outputScene.Bounds.BottomLeft;
            bodyShape.Segments.Add(new LineSegment2D(outputScene.Bounds.BottomRight));
            bodyShape.Segments.Add(new LineSegment2D(outputScene.Bounds.TopRight));
            bodyShape.Segments.Add(new LineSegment2D(outputScene.Bounds.TopLeft));
            bodyShape.Segments.Add(new LineSegment2D(outputScene.Bounds.BottomLeft));

            // removePoint and endPoint are declared outside the loop and reused by every section.
            // intPoint and intSegment only satisfy the ref parameters of the intersection calls.
            Point removePoint = new Point();
            Point endPoint = new Point();

            Point intPoint = new Point();
            ISegment2D intSegment = null;
            GeomTools2D.MakeSureOutContour(bodyShape);

            // Both pens are red. The mark pen's width magnitude (0.0008) is larger than the
            // dash-dot line pen's (0.0003), so the arrow stands out over the section line.
            Scene2D.Pen markLinePen = new Scene2D.Pen(colors.Red, -0.0008);
            Scene2D.Pen linePen = new Scene2D.Pen(colors.Red, -0.0003);
            linePen.DashDot(-0.003, 0.5);

            foreach (var res in resultSections)
            {
                // Unit vector from the begin point towards begin plus vector. For example, VectorX
                // = 3 and VectorY = 4 give dir (0.6, 0.8). A zero vector yields a null direction,
                // and the section is skipped.
                Direction dir = Funcs2D.UnitVector(new Point(res.BeginX, res.BeginY), new Point(res.BeginX, res.BeginY) + new WVectort(res.VectorX, res.VectorY));
                if (dir.IsNull())
                    continue;

                // The Minimal and Maximal intersections of the section line with the rectangle
                // give the two ends of the drawn line, stored in removePoint and endPoint.
                GeomTools2D.GetIntersectionWithPolyline(new Point(res.BeginX, res.BeginY), new WVectort(res.VectorX, res.VectorY), bodyShape, IntersectionType.Minimal, false, ref removePoint, ref intPoint, ref intSegment);
                GeomTools2D.GetIntersectionWithPolyline(new Point(res.BeginX, res.BeginY), new WVectort(res.VectorX, res.VectorY), bodyShape, IntersectionType.Maximal, false, ref endPoint, ref intPoint, ref intSegment);

                // When both intersection results coincide within 1e-6, the raw segment from the
                // begin point to begin plus vector is drawn instead. If that segment also has zero
                // length, the section is skipped.
                if (Funcs2D.Distance(removePoint, endPoint).IsZero(1e-06))
                {
                    removePoint = new Point(res.BeginX, res.BeginY);
                    endPoint = removePoint + new WVectort(res.VectorX, res.VectorY);

                    if (Funcs2D.Distance(removePoint, endPoint).IsZero(1e-06))
                        continue;
                }

                // The dash-dot line spans the clipped extent. The arrow is exactly one unit long
                // along dir, starting at the begin point, and a circle marks the begin point
                // itself.
                outputScene.AddLine(removePoint, endPoint, linePen);
                outputScene.AddLineMarked(new Point(res.BeginX, res.BeginY), new Point(res.BeginX, res.BeginY) + dir, arrowP2: Scene2D.CommonShape.SimpleArrow, lineWidth: -0.008, pen: markLinePen);
                outputScene.AddMark(new Point(res.BeginX, res.BeginY), Scene2D.MarkShape.Circle, -0.004, colors.Red);
            }
        }
        return outputScene;
    }


    /// <summary>
    /// With exactly one summary group, that group is used whatever its type. Otherwise the first
    /// group whose ActualItemType matches the setup's table type is chosen. A null CheckResultsData
    /// or SummaryGroup falls through to an empty scene with a null legend.
    /// </summary>
    private Scene2D CheckResultsSceneSummary(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, bool detailed, out Scene2D sceneLegend)
    {
        sceneLegend = null;
        SummaryCheckGroupResData data = checkResultsData?.SummaryGroup?.Count == 1 ? checkResultsData?.SummaryGroup?.Values.FirstOrDefault() : checkResultsData?.SummaryGroup?.Values.FirstOrDefault(it => it?.ActualItemType == dRDDrawingSetup.ActualItemTableType);
        if (data != null && data.GroupResult != null)
        {
            // Writes the chosen group's item type into the shared setup object, so later drawing
            // with this setup uses the selected table type.
            dRDDrawingSetup.ActualItemTableType = data.ActualItemType;
            switch (dRDDrawingSetup.SummaryResultType)
            {
                // Overall and StrutAndTie route identically. SLS receives the check data, while
                // ULS receives the summary type and selects its own drawing from it. Any other
                // check type throws NotImplementedException.
                case SummaryResultType.Overall:
                    switch (data.GroupResult.CheckType)
                    {
                        case SummaryCheckResData.SummaryCheckType.SLSCheck:
                            return CheckResultsSceneSummarySLS(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, detailed, out sceneLegend);
                        case SummaryCheckResData.SummaryCheckType.ULSCheck:
                            return CheckResultsSceneSummaryULS(model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.SummaryResultType, detailed, out sceneLegend);
                        default:
                            throw new NotImplementedException(nameof(CheckResultsSceneSummary));
                    }
                case SummaryResultType.StrutAndTie:
                    switch (data.GroupResult.CheckType)
                    {
                        case SummaryCheckResData.SummaryCheckType.SLSCheck:
                            return CheckResultsSceneSummarySLS(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, detailed, out sceneLegend);
                        case SummaryCheckResData.SummaryCheckType.ULSCheck:
                            return CheckResultsSceneSummaryULS(model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.SummaryResultType, detailed, out sceneLegend);
                        default:
                            throw new NotImplementedException(nameof(CheckResultsSceneSummary));
                    }
                // Only this branch sets an empty legend scene. Branches that return early leave
                // sceneLegend null.
                case SummaryResultType.ReactionLoadsSummary:
                    sceneLegend = new Scene2D();
                    return GetResultSceneReaction(model2D, dRDDrawingSetup, paletteSetting);
            }
        }

        // Reached when no group matches, when the group has no GroupResult, or when the summary
        // type is not one of the three handled.
        return new Scene2D();
    }

    /// <summary>
    /// Envelope combination results are loaded first. The matrix leaves X unchanged and scales Y by
    /// ExceededScaleZ, so ExceededScaleZ = 2 doubles the vertical offsets of drawn result values.
    /// </summary>
    private Scene2D CheckResultsSceneSummaryULS(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, SummaryResultType summaryResultType, bool detailed, out Scene2D sceneLegend)
    {
        var dRModelResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.Envelope);
        sceneLegend = null;

        var matrix = new WMatrix();
        matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

        int actualIncrementIndex = GetActualIncrementIndexFromSetup(dRModelResult, dRDDrawingSetup);

        // Without results, a not-calculated scene is returned and sceneLegend stays null.
        if (dRModelResult == null || !dRModelResult.HasResult)
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);

        switch (summaryResultType)
        {
            case SummaryResultType.Overall:
                // The prepared concrete scenes are stored in a shared field. If no concrete part
                // produced a scene, an empty scene is returned before any reinforcement is
                // prepared, so the reinforcement and tendon fields keep their previous contents.
                allResultScenesConcrete = PrepareSceneConcreteParts(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);
                if (allResultScenesConcrete.Count == 0)
                {
                    return new Scene2D();
                }
                // stirrupScenes reuses the first concrete scene as its key and pairs it with the
                // bars of the first reinforcement entry. The combined strain-and-bond drawing
                // below therefore paints those bars into the concrete scene.
                Dictionary<Scene2D, HashSet<IReinforcement2D>> stirrupScenes = new Dictionary<Scene2D, HashSet<IReinforcement2D>>();

                allResultScenesReinforcement = PrepareSceneReinforcement(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out var legend);

                if (allResultScenesReinforcement.Count > 0)
                {
                    var resultReinf = allResultScenesReinforcement.FirstOrDefault();
                    stirrupScenes.Add(allResultScenesConcrete.FirstOrDefault().Key, resultReinf.Value.Reinforcement.ToHashSet());
                }

                // The out legend is overwritten by each preparation call and is not carried into
                // sceneLegend.
                allResultScenesTendon = PrepareSceneTendon(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out legend);
                // The bond scenes are prepared with the same arguments as the reinforcement scenes
                // but held in a separate dictionary, so strain and bond colouring draw into
                // different scenes.
                allResultScenesBondReinforcement = PrepareSceneReinforcement(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out legend);

                var lowerLimit = dRDDrawingSetup.LowerLimitSatisfyCheck;

                // Colours concrete compression against the lower limit and fills sceneLegend by
                // ref. This is the only legend this branch produces.
                DRResult2DPresenter.DrawStrainSemaphore(allResultScenesConcrete, DRResult2DPresenter.SemaphoreType.ConcreteCompression, lowerLimit, model2D, dRModelResult, matrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, ref sceneLegend);
                // In the stirrup drawing, light gray is swapped for transparent.
                var replaceColors = new Dictionary<Color, Color> { { Colors.LightGray, Colors.Transparent } };

                // The first call creates innerReinfScene. The next two calls receive it by ref, so
                // strain, bond and combined values all accumulate in one inner scene.
                DRResult1DPresenter.DrawStrainAndBondSemaphoreValue(stirrupScenes, lowerLimit, model2D, dRModelResult, 1.0, matrix, actualIncrementIndex, replaceColors, !dRDDrawingSetup.DrawResultOnSegmentPart, true, out var innerReinfScene);
                DRResult1DPresenter.DrawStrainSemaphoreValue(allResultScenesReinforcement, lowerLimit, model2D, dRModelResult, 1.0, matrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, true, ref innerReinfScene);
                DRResult1DPresenter.DrawBondSemaphoreValue(allResultScenesBondReinforcement, lowerLimit, model2D, dRModelResult, 1.0, matrix, actualIncrementIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, true, ref innerReinfScene);

                // The first concrete scene carries the concrete semaphore and the stirrup overlay,
                // and is returned as the result.
                return allResultScenesConcrete.FirstOrDefault().Key;
            case SummaryResultType.StrutAndTie:
                // Stress colouring is the default. The Arrows presentation switches to force
                // arrows.
                var saTType = DRResult2DPresenter.SaTType.Stress;
                if (dRDDrawingSetup.StrutAndTieResultType == DesignPresentationType.Arrows)
                    saTType = DRResult2DPresenter.SaTType.Forces;
                allResultScenesConcrete = PrepareSceneConcreteParts(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);

                if (allResultScenesConcrete.Count == 0)
                {
                    return new Scene2D();
                }
                // resultScene is a fresh combined scene. It is added as an extra key to copied
                // dictionaries, so every drawing call paints both the per-part scenes and this
                // combined scene.
                var resultScene = new Scene2D();

                allResultScenesReinforcement = PrepareSceneReinforcement(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out legend);

                // ToDictionary copies the shared field, so the extra resultScene key never enters
                // allResultScenesConcrete. The combined entry reuses the first concrete value.
                var strutAndTieReinforcementScenes = allResultScenesConcrete.ToDictionary(it => it.Key, it => it.Value);
                strutAndTieReinforcementScenes.Add(resultScene, allResultScenesConcrete.First().Value);
                var reinforcementScenes = allResultScenesReinforcement.ToDictionary(it => it.Key, it => it.Value);
                // Reinforcement and tendons get a combined entry only when at least one scene
                // exists. First() would throw on an empty dictionary.
                if (allResultScenesReinforcement.Count > 0)
                {
                    reinforcementScenes.Add(resultScene, allResultScenesReinforcement.First().Value);
                }

                allResultScenesTendon = PrepareSceneTendon(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad, dRDDrawingSetup.DisplayMemberLabel, false, true, out legend);
                var tendonScenes = allResultScenesTendon.ToDictionary(it => it.Key, it => it.Value);

                if (allResultScenesTendon.Count > 0)
                {
                    tendonScenes.Add(resultScene, allResultScenesTendon.First().Value);
                }
                // In this branch the bond field points at the same dictionary as the reinforcement
                // field, not at a separately prepared one.
                allResultScenesBondReinforcement = allResultScenesReinforcement;

                var sceneSaTlegend = new Scene2D();
                double saTMin = 0, saTMax = 0;
                // Concrete values are drawn in the range from minus LimitPressureValue up to
                // double.MaxValue. The extremes found are returned through saTMin and saTMax.
                DRResult2DPresenter.DrawSaTStress2(strutAndTieReinforcementScenes, saTType, model2D, dRModelResult, matrix, actualIncrementIndex,
                    -dRDDrawingSetup.LimitPressureValue, double.MaxValue, dRDDrawingSetup.ConcreteDirectionsScale, !dRDDrawingSetup.DrawResultOnSegmentPart,
                    dRDDrawingSetup.PaletteType, ref sceneSaTlegend, ref saTMin, ref saTMax);

                var sceneReinflegend = new Scene2D();
                double reinfMin = 0, reinfMax = 0;
                var drawBondStressAboveLimit = dRDDrawingSetup.DrawBondStressAboveLimit;
                var drawReinfStressAboveYeild = dRDDrawingSetup.DrawReinfStressAboveYeild;
                const bool isStress = true;
                // Reinforcement has no lower bound and is capped at LimitTensionValue. The flags
                // add bond stress above its limit and steel stress above yield.
                DRResult1DPresenter.DrawSaTStress2(reinforcementScenes, model2D, dRModelResult, matrix, actualIncrementIndex, Double.NegativeInfinity,
                    dRDDrawingSetup.LimitTensionValue, isStress, drawBondStressAboveLimit, drawReinfStressAboveYeild, dRDDrawingSetup.ReinforcementResultScale,
                    !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneReinflegend, ref reinfMin, ref reinfMax);

                var sceneTendonlegend = new Scene2D();
                double tendonMin = 0, tendonMax = 0;
                // Tendons use the same limits, flags and scale as reinforcement, but keep their
                // own legend and min/max.
                DRResult1DPresenter.DrawSaTStress2(tendonScenes, model2D, dRModelResult, matrix, actualIncrementIndex, Double.NegativeInfinity,
                    dRDDrawingSetup.LimitTensionValue, isStress, drawBondStressAboveLimit, drawReinfStressAboveYeild, dRDDrawingSetup.ReinforcementResultScale,
                    !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneTendonlegend, ref tendonMin, ref tendonMax);

                // Fixed ratio legends: -1 to 0 for concrete stress over its limit and 0 to 1 for
                // steel stress over its limit. Both use a sign-only unit text from
                // StraightConverter.
                var bondStressLegendX = LegendPresenter2D.DrawRedBlueLegend(-1, 0, new CheckValueConverter(), "σc / σc,lim", textFormatSign: $"[{new StraightConverter().Convert(1.0, typeof(string), "signOnly", null)}]");
                var bondStressLegendY = LegendPresenter2D.DrawRedBlueLegend(0, 1, new CheckValueConverter(), "σs / σs,lim", textFormatSign: $"[{new StraightConverter().Convert(1.0, typeof(string), "signOnly", null)}]");

                var legendScenes = new List<Scene2D>();
                legendScenes.Add(bondStressLegendX);
                legendScenes.Add(bondStressLegendY);

                // A single band from 0.95 to 1 in the bond colour explains the bond-above-limit
                // marking. It is added only when that marking is drawn.
                if (dRDDrawingSetup.DrawBondStressAboveLimit)
                {
                    var isoband = new Isoband(0)
                    {
                        Color = DRResult1DPresenter.GetBondTauBColor(),
                        MaxValue = 1,
                        MinValue = 0.95,
                        Inx = 0
                    };

                    legendScenes.Add(LegendPresenter2D.DrawUserLegend(new List<Isoband>() { isoband }, new CheckValueConverter(), "τb / fbd",
                        textFormatSign: $"[{new StraightConverter().Convert(1.0, typeof(string), "signOnly", null)}]"));
                }

                // The final legend stacks the concrete, steel and optional bond legends as blocks,
                // in that order.
                sceneLegend = new Scene2D();
                sceneLegend.AddBlockInsertStack(legendScenes);

                // Draws the model outline into the combined scene at scale 1.0 without the
                // increment-specific overlay options.
                DrawModelInResultScene(dRModelResult, model2D, dRDDrawingSetup, paletteSetting, resultScene, 1.0, dRDDrawingSetup.ActualIncrementIndex,
                    dRDDrawingSetup.ArcLengthIncremetType, false, dRDDrawingSetup.DrawInputLoad);

                // Extreme labels go into the combined scene only. They cover the wall anchorage
                // criterion, the reinforcement anchorage and bond criteria, and tendon anchorage,
                // each titled with its value name.
                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                {
                    var criteriaMaxConc = DROveralResultPresenter.GetMaxCriteriaConrete(model2D.Member.Parts.OfType<Wall2D>().ToList(), dRModelResult, actualIncrementIndex, Element2DValue.WallRebarAnchorageCriterion);
                    var titleConc = $"{DRDModeler.Properties.Resources.ValuePresentedFor} {GetElement2DValueName(Element2DValue.WallRebarAnchorageCriterion)}";
                    AddLabelExtremeConcrete(resultScene, matrix, dRModelResult, criteriaMaxConc, Element2DValue.WallRebarAnchorageCriterion, titleConc, colors.Black, dRDDrawingSetup.LabelExtremeTextHeight, dRDDrawingSetup.SelectedTable);

                    var reinforcements = model2D.Member.AllReinforcements.ToList();
                    var criteriaMaxReinf = DROveralResultPresenter.GetMaxCriteriaReinforcement(reinforcements, dRModelResult, actualIncrementIndex, Element1DValue.Anchorage);
                    var titleReinf = $"{DRDModeler.Properties.Resources.ValuePresentedFor} {GetElement1DValueName(Element1DValue.Anchorage)}";
                    AddLabelExtremeReinforcement(resultScene, matrix, dRModelResult, criteriaMaxReinf, Element1DValue.Anchorage, titleReinf, colors.Black, dRDDrawingSetup.LabelExtremeTextHeight);
                    criteriaMaxReinf = DROveralResultPresenter.GetMaxCriteriaReinforcement(reinforcements, dRModelResult, actualIncrementIndex, Element1DValue.BondCriterion);
                    titleReinf = $"{DRDModeler.Properties.Resources.ValuePresentedFor} {GetElement1DValueName(Element1DValue.Bond)}";
                    AddLabelExtremeReinforcement(resultScene, matrix, dRModelResult, criteriaMaxReinf, Element1DValue.Bond, titleReinf, colors.Black, dRDDrawingSetup.LabelExtremeTextHeight);
                    var tendons = model2D.Member.AllTendons.ToList();
                    var criteriaMaxTendon = DROveralResultPresenter.GetMaxCriteriaTendon(tendons, dRModelResult, actualIncrementIndex, Element1DValue.Anchorage);
                    var titleTendon = $"{DRDModeler.Properties.Resources.ValuePresentedFor} {GetElement1DValueName(Element1DValue.Anchorage)}";
                    AddLabelExtremeTendon(resultScene, matrix, dRModelResult, criteriaMaxTendon, Element1DValue.Anchorage, titleTendon, colors.Black, dRDDrawingSetup.LabelExtremeTextHeight);

                }

                // Marks the user-selected point, transformed by the same scale matrix as the
                // results.
                if (dRDDrawingSetup.DrawMarkSelectedPoint)
                {
                    var point = new Point(dRDDrawingSetup.MarkSelectedPointCoordinatesX, dRDDrawingSetup.MarkSelectedPointCoordinatesY);

                    DRResult2DPresenter.DrawPositionPoint(resultScene, point, matrix);
                }

                return resultScene;
            // The reaction scene is returned here with sceneLegend still null.
            case SummaryResultType.ReactionLoadsSummary:
                return GetResultSceneReaction(model2D, dRDDrawingSetup, paletteSetting);
        }

        // Reached for summary types other than the three handled.
        return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
    }
}
