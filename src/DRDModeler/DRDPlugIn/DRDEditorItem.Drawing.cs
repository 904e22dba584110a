/*
 * Builds the 2D detail scene for whichever check result the drawing setup currently selects.
 * CheckResultsDetailScene switches on the selected check table and picks the matching result
 * record from the check results, matching by case object, item-table key, localization name or
 * increment index. It then hands the record to the concrete, reinforcement or tendon scene
 * builders, together with callbacks that place extreme labels and read per-element values. A
 * matrix that scales only the vertical axis is built once and shared by the builders and the label
 * helpers. Branches that find no usable data fall through to an empty scene. Some branches write
 * back into the drawing setup, and the crack-width branches can rerun the crack-width check bar by
 * bar to label each bar's extreme.
 */
using CI.SceneDrw2D;
using CI.SceneDrw2D.Drawing;
using CI.SceneDrw2D.Drawing.Base;
using CI.Geometry2D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.DRDesign;
using PrideZa.ConcreteDesignerXSD;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignBuilder.Data.Mapping;
using SyneLin.DRDesignBuilder.DataModel;
using SyneLin.DRDesignBuilder.PrestressProcessPattern;
using SyneLin.DRDesignBuilder.ProcessPattern;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using DRDModeler.Data;
using DRDModeler.Drawing;
using DRDModeler.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using SyneLin.DRDesign.MultiPart;
using DRDModeler.DRAnim;
using PrideZa.License;
using PrideZa.ConnectionCheckAttributesXSD;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
    {
        /// <summary>
        /// Returns an empty Scene2D when the selected data is missing, with one exception: the
        /// tensile-strain branch returns whatever the presenter assigns to its ref variable, which
        /// starts as null.
        /// </summary>
        public Scene2D CheckResultsDetailScene(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData)
        {
            // The horizontal scale stays at 1 and only the vertical scale follows the
            // exceeded-value setting, so a point (1, 3) with ExceededScaleZ 2 maps to (1, 6).
            double scaleX = 1.0;
            double scaleY = dRDDrawingSetup.ExceededScaleZ;
            // A new System.Windows.Media.Matrix is the identity, so after Scale it holds only
            // these two factors; it is passed to the builders and label helpers below.
            Matrix matrix = new Matrix();
            matrix.Scale(scaleX, scaleY);

            CheckTypeTable selTable = dRDDrawingSetup.SelectedTable;
            switch (selTable)
            {
                case CheckTypeTable.Summary:

                    // With exactly one summary group that group is used; with several, the first
                    // that is either governing ULS bending or an SLS check is used. Null check
                    // results give null and so an empty scene.
                    SummaryCheckGroupResData summaryOneCheck = checkResultsData != null ?
                    (checkResultsData.SummaryGroup.Count == 1 ?
                    checkResultsData.SummaryGroup.Values.FirstOrDefault()
                    : checkResultsData.SummaryGroup.Values.FirstOrDefault(c => c.ActualItemType == SummaryCheckGroupResData.SumItemType.UltSumGoverningBending || c.GroupResult.CheckType == SummaryCheckResData.SummaryCheckType.SLSCheck))
                    : null;
                    // The group, its group result and its results are all needed by the summary
                    // builder, so missing any one of them yields an empty scene.
                    if (summaryOneCheck == null || summaryOneCheck.GroupResult == null || summaryOneCheck.Results == null)
                        return new Scene2D();

                    // Side effect on the setup: the chosen group's item type is stored there, so
                    // code reading ActualItemTableType later sees the group drawn here.
                    dRDDrawingSetup.ActualItemTableType = summaryOneCheck.ActualItemType;

                    switch (summaryOneCheck.GroupResult.CheckType)
                    {
                        // An SLS summary is drawn for every summary result type except reaction
                        // loads, which have no scene here.
                        case SummaryCheckResData.SummaryCheckType.SLSCheck:
                            if (dRDDrawingSetup.SummaryResultType == SummaryResultType.ReactionLoadsSummary)
                                return new Scene2D();
                            return CheckResultsDetailSceneSummary(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, matrix);
                        case SummaryCheckResData.SummaryCheckType.ULSCheck:
                            {
                                // A ULS summary is drawn only for the strength and reinforcement
                                // summary types; other types give an empty scene.
                                SummaryResultType selSummaryResultType = dRDDrawingSetup.SummaryResultType;
                                if (selSummaryResultType == SummaryResultType.StrengthSummary || selSummaryResultType == SummaryResultType.ReinforcementSummary)
                                    return CheckResultsDetailSceneSummary(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, matrix);
                                return new Scene2D();
                            }
                        default:
                            // Any summary check type other than SLS and ULS stops drawing with an
                            // exception rather than returning a scene.
                            throw new NotFiniteNumberException("CheckResultsDetailScene");
                    }

                case CheckTypeTable.UlsStrength:

                    // The ULS record is the first whose case object equals the case selected in
                    // the setup; null check results skip the whole branch.
                    UlsStrengthCheckResData actualUlsStrength = checkResultsData != null
                        ? checkResultsData.UlsStrength.Values.FirstOrDefault(c => c.ItemDescription.CaseObject == dRDDrawingSetup.SelectedCaseObjectItem)
                        : null;
                    if (actualUlsStrength != null)
                    {
                        // Concrete, reinforcement and tendon are tried in that order, and only the
                        // first that has data and a positive selected detail id is drawn. A zero
                        // id counts as nothing selected for that material.
                        if (actualUlsStrength.Concrete != null && dRDDrawingSetup.ActualDetailResultConcrete > 0)
                        {
                            return CheckResultDetailScene_Concrete(model2D, dRDDrawingSetup, paletteSetting, actualUlsStrength, matrix);
                        }
                        else if (actualUlsStrength.Reinforcement != null && dRDDrawingSetup.ActualDetailResultReinforcement > 0)
                        {
                            // Find on the detail list returns null when no detail result carries
                            // the current increment index, and then no elements are highlighted.
                            var reinforcementDetailResult = actualUlsStrength.Reinforcement.DetailResults != null ? actualUlsStrength.Reinforcement.DetailResults.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) : null;
                            var element1DValues = reinforcementDetailResult != null ? reinforcementDetailResult.Element1DValues : null;
                            IList<Tuple<int, bool>> element1DValuesHighlished = null;
                            if (element1DValues != null)
                            {
                                // Every element index of the detail result is paired with true, so
                                // indices [4, 7] become [(4, true), (7, true)] and all of them are
                                // drawn highlighted.
                                element1DValuesHighlished = new List<Tuple<int, bool>>();
                                foreach (int item in element1DValues)
                                {
                                    element1DValuesHighlished.Add(new Tuple<int, bool>(item, true));
                                }
                            }
                            // The ULS reinforcement scene gets the highlighted elements, the
                            // selected reinforcement id, false where the bond-model and SLS
                            // branches pass true, no check record, and the ULS label and value
                            // callbacks.
                            return CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, element1DValuesHighlished, CombinationType.ULS, dRDDrawingSetup.ActualDetailResultReinforcement, dRDDrawingSetup.DrawReinfocement, false, null,
                                AddLabelExtremeReinforcement, GetElement1DValueReinforcementUls);
                        }
                        else if (actualUlsStrength.Tendon != null && dRDDrawingSetup.ActualDetailResultTendon > 0)
                        {
                            // Same steps as the reinforcement case, but on the tendon detail
                            // results and using the selected tendon id.
                            var tendonDetailResult = actualUlsStrength.Tendon.DetailResults != null ? actualUlsStrength.Tendon.DetailResults.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) : null;
                            var element1DValues = tendonDetailResult != null ? tendonDetailResult.Element1DValues : null;
                            IList<Tuple<int, bool>> element1DValuesHighlished = null;
                            if (element1DValues != null)
                            {
                                element1DValuesHighlished = new List<Tuple<int, bool>>();
                                foreach (int item in element1DValues)
                                {
                                    element1DValuesHighlished.Add(new Tuple<int, bool>(item, true));
                                }
                            }
                            // Tendons reuse the ULS reinforcement value callback but use the
                            // tendon label callback.
                            return CheckResultDetailSceneTendon(model2D, dRDDrawingSetup, paletteSetting, element1DValuesHighlished, CombinationType.ULS, dRDDrawingSetup.ActualDetailResultTendon, dRDDrawingSetup.DrawReinfocement, false, null,
                                AddLabelExtremeTendon, GetElement1DValueReinforcementUls);
                        }
                    }
                    // A missing record or missing selection ends here and falls back to the empty
                    // scene at the end.
                    break;

                case CheckTypeTable.BondModel:

                    // Bond-model results are keyed by the selected item table; ContainsKey guards
                    // the indexer so an absent key gives null instead of a lookup failure.
                    BondModelCheckResDataCollection checkBMes = checkResultsData != null && checkResultsData.BondModelCollection.ContainsKey(dRDDrawingSetup.ActualItemTable)
                            ? checkResultsData.BondModelCollection[dRDDrawingSetup.ActualItemTable]
                            : null;
                    if (checkBMes != null)
                    {
                        // Unlike the ULS branch, these are two separate ifs: when reinforcement is
                        // selected but has no entry for the current increment, the tendon results
                        // are still tried.
                        if (checkBMes.Reinforcement != null && dRDDrawingSetup.ActualDetailResultReinforcement > 0)
                        {
                            // The entry is matched only by increment index, and the scene is drawn
                            // for the reinforcement id stored on that entry rather than the
                            // setup's selected id.
                            var reinforcement = checkBMes.Reinforcement.FirstOrDefault(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex);
                            if (reinforcement != null)
                            {
                                var element1DValues = reinforcement != null ? reinforcement.Element1DValues : null;
                                return CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, element1DValues, CombinationType.ULS, reinforcement.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null,
                                    AddLabelExtremeReinforcement, GetElement1DValueBondModel);
                            }
                        }
                        // Reached when reinforcement was not selected, had no data, or had no
                        // entry for the increment.
                        if (checkBMes.Tendon != null && dRDDrawingSetup.ActualDetailResultTendon > 0)
                        {
                            var tendon = checkBMes.Tendon.FirstOrDefault(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex);
                            if (tendon != null)
                            {
                                var element1DValues = tendon != null ? tendon.Element1DValues : null;
                                // Tendon entries are handled the same way, with the tendon label
                                // callback and the shared bond-model value callback.
                                return CheckResultDetailSceneTendon(model2D, dRDDrawingSetup, paletteSetting, element1DValues, CombinationType.ULS, tendon.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null,
                                    AddLabelExtremeTendon, GetElement1DValueBondModel);
                            }
                        }
                    }
                    break;

                case CheckTypeTable.StressLimitation:

                    // The stress-limitation record is the first whose case object equals the
                    // selected case, in the same way as the ULS strength lookup.
                    StressCheckResData actualStress = checkResultsData != null
                        ? checkResultsData.Stress.Values.FirstOrDefault(c => c.ItemDescription.CaseObject == dRDDrawingSetup.SelectedCaseObjectItem)
                        : null;
                    if (actualStress != null)
                    {
                        // As in the ULS branch, concrete wins over reinforcement, which wins over
                        // tendon; each needs data and a positive selected id.
                        if (actualStress.Concrete != null && dRDDrawingSetup.ActualDetailResultConcrete > 0)
                        {
                            // The concrete base scene is built from the repository's concrete
                            // scenes for the selected table, for the geometry id selected in the
                            // setup.
                            var allDicScenes = ResultSceneRepository.GetAllScenesConcrete(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                            var sceneSummaryConcrete = CheckResultsDetailSceneSummaryConcrete(model2D, dRDDrawingSetup.ActualDetailResultConcrete, allDicScenes, true);
                            ConcreteStressCheckResDataOneCheck resultDetailScene = null;
                            // The detail record for the current increment is preferred; if none
                            // matches, the first record is used, so requesting increment 3 when
                            // only 0 and 1 exist draws increment 0.
                            if (actualStress.Concrete.Concrete != null)
                                resultDetailScene = actualStress.Concrete.Concrete.Any(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) ?
                                    actualStress.Concrete.Concrete.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex)
                                    : actualStress.Concrete.Concrete.FirstOrDefault();

                            // The overlay needs an SLS calculation result; without one, or with
                            // HasResult false, only the bare concrete scene is returned.
                            var resultDrd = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS, null);
                            if (resultDrd != null && resultDrd.HasResult)
                            {
                                // The UI increment index is translated into an SLS result index
                                // for the stress-limitation model type before it is used to read
                                // results.
                                var slsIndex = CheckDispatcher.GetActualIncrementIndexSLS(resultDrd, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(CheckTypeTable.StressLimitation, dRDDrawingSetup.SLSModelType));
                                // Only concrete wall parts of the member take part in the overlay.
                                List<MemberPart2D> allMemberParts = model2D.Member.Parts.OfType<Wall2D>().Where(c => c.IsModelPartConcrete).ToList().ToList();

                                // The overlay items are drawn into sceneSummaryConcrete, which is
                                // the scene returned just below.
                                DrawAddItemsInConcreteCheckScene(model2D, dRDDrawingSetup, paletteSetting, resultDrd, resultDetailScene, allMemberParts, matrix, sceneSummaryConcrete, slsIndex,
                                    dRDDrawingSetup.ActualDetailResultConcrete, Data.CheckSLSType.CheckStress, Data.CheckMaterialType.Concrete);
                            }
                            return sceneSummaryConcrete;
                        }
                        else if (actualStress.Reinforcement != null && dRDDrawingSetup.ActualDetailResultReinforcement > 0)
                        {
                            // The reinforcement stress entry for the current increment may be
                            // null; it is passed on as the check record, with no highlighted
                            // elements and the SLS combination.
                            var reinf = actualStress.Reinforcement.Reinforcement != null ?
                                actualStress.Reinforcement.Reinforcement.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) : null;
                            return CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.SLS, dRDDrawingSetup.ActualDetailResultReinforcement, dRDDrawingSetup.DrawReinfocement, true, reinf,
                                                 AddLabelExtremeReinforcementCheck, GetElement1DValueStressLimitation);
                        }
                        else if (actualStress.Tendon != null && dRDDrawingSetup.ActualDetailResultTendon > 0)
                        {
                            // Tendons follow the reinforcement pattern, using the tendon list of
                            // the stress record and the tendon label callback.
                            var tend = actualStress.Tendon.Tendons != null ? actualStress.Tendon.Tendons.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) : null;
                            return CheckResultDetailSceneTendon(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.SLS, dRDDrawingSetup.ActualDetailResultTendon, dRDDrawingSetup.DrawReinfocement, true, tend,
                                                 AddLabelExtremeTendonCheck, GetElement1DValueStressLimitation);
                        }
                    }
                    break;

                case CheckTypeTable.CrackWidth:

                    // Item table 1 reads the reinforcement crack-width records and item table 2
                    // the tendon records; any other value draws nothing.
                    if (dRDDrawingSetup.ActualItemTable == 1)
                    {
                        // The record is matched by localization name against the setup's selected
                        // case proxy, not by case object as in the ULS and stress branches.
                        CrackWidthCheckResData actualCrackWidth = checkResultsData != null && checkResultsData.CrackWidthCollection.ContainsKey(1)
                            ? checkResultsData.CrackWidthCollection[1].Reinforcement.FirstOrDefault(c => c.LocalizationName == dRDDrawingSetup.SelectedCaseObjectProxyItem.LocalizationName)
                            : null;
                        if (actualCrackWidth != null && dRDDrawingSetup.ActualDetailResultReinforcement > 0)
                        {
                            // Looks up the bar the record belongs to, then collects every line
                            // reinforcement in the same naming folder. If the bar is not found,
                            // the group is null and both the concrete underlay and the per-bar
                            // labels are skipped.
                            var selReinfId = model2D.Member.AllReinforcements.FirstOrDefault(c => c.UniqueId == actualCrackWidth.WsReinfDataUniqueId);
                            var allReinfsWX = selReinfId != null ? model2D.Member.AllReinforcements.Where(c => c is IReinforcement2DLines && (c.NamingFolderString == selReinfId.NamingFolderString)).ToList() : null;

                            var sceneCrack = new Scene2D();

                            //pridani sceny s betonem u varianty Only unrenforced zones
                            if(dRDDrawingSetup.CrackWidthUnrenforcedZone && allReinfsWX != null && allReinfsWX.Count > 0)
                            {
                                var allMemberParts = allReinfsWX.FirstOrDefault().GetOwnerMemberParts(model2D.Member);
                                if (allMemberParts != null && allMemberParts.Count > 0)
                                {
                                    // Distinct keeps an operation shared by several parts from
                                    // being drawn more than once.
                                    var allOperation = allMemberParts.Select(c => c.OperationId).Distinct().ToList();
                                    var allDicScenes = ResultSceneRepository.GetAllScenesConcrete(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                                    foreach (int operationId in allOperation)
                                    {
                                        var sceneConcrete = CheckResultsDetailSceneSummaryConcrete(model2D, operationId, allDicScenes, false);
                                        // Each concrete scene is inserted as a block at the origin
                                        // with scale 1 and rotation 0, so it keeps the coordinates
                                        // of the scene it came from.
                                        sceneCrack.AddBlockInsert(sceneConcrete, 1.0, 0.0, new System.Windows.Point(), "", null, "");
                                    }
                                }
                            }

                            // The reinforcement scene is inserted after the concrete, so it lies
                            // on top. If the builder returns null, the returned scene holds only
                            // the concrete underlay, or nothing.
                            var sceneReinforcement = CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.SLS, actualCrackWidth.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, actualCrackWidth, null, null);
                            if (sceneReinforcement != null)
                            {
                                sceneCrack.AddBlockInsert(sceneReinforcement, 1.0, 0.0, new System.Windows.Point(), "", null, "");
                                // Labels are added only when extreme labels are switched on in the
                                // setup.
                                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                                {
                                    // The present value name comes first, and the extreme value
                                    // text and last-result text are derived from it and the
                                    // setting through out parameters. Both texts are used by the
                                    // labels that follow.
                                    string actualExtremeTypeResultCW = GetCrackWidthPresentValueName(actualCrackWidth, dRDDrawingSetup.CrackWidthResultType);
                                    string lastResultCW = string.Empty;
                                    string extremeValueActRes = string.Empty;
                                    GetCrackWidthExtremeValueNameBySetting(dRDDrawingSetup.CrackWidthResultType, actualCrackWidth, actualExtremeTypeResultCW,
                                        out extremeValueActRes, out lastResultCW);
                                    // In single-bar mode each bar of the folder group gets its own
                                    // extreme label, which needs the crack-width check rerun for
                                    // that bar alone.
                                    if(dRDDrawingSetup.ReinforcementExtremeLabelSingleBar)
                                    {
                                        if (allReinfsWX != null && allReinfsWX.Count > 0)
                                        {
                                            // The rerun uses the model case whose localization
                                            // name equals CaseKey; if no case matches, no per-bar
                                            // labels are drawn.
                                            var caseObject = model2D.Cases.FirstOrDefault(c => c.LocalizationName == CaseKey);
                                            if (caseObject != null)
                                            {
                                                var checkDataDesign = new DRDModeler.Data.CheckData(myWsData.HeaderData.DesignCode, myWsData.HeaderData.Is3D);
                                                var dicCArray = new Dictionary<int, IDRCalcCase>() { { caseObject.Id, caseObject } };
                                                // A separate dispatcher is set up for just this one
                                                // case. If SetCheckResults reports failure, the
                                                // per-bar loop is skipped.
                                                var checkDispatcher = new CheckDispatcher(GetModel2dToCheckCrackWidth, DataWs, DRDesignSetup);
                                                if (checkDispatcher.SetCheckResults(dicCArray))
                                                {
                                                    foreach (var reinfX in allReinfsWX)
                                                    {
                                                        //vypocet na 1 ulozeni a pro WX
                                                        CheckResultsData cr_one = CheckResultsData.Default;
                                                        // The crack-width check is run for one bar,
                                                        // identified by its unique id, at the current
                                                        // increment and with the crack-width SLS model type.
                                                        // The result is written into cr_one.
                                                        checkDispatcher.SetCheckResultCrackWidth(cr_one, dicCArray, dRDDrawingSetup.ActualIncrementIndex, checkDataDesign,
                                                            GetSLSModelType(CheckTypeTable.CrackWidth, dRDDrawingSetup.SLSModelType), reinfX.UniqueId);
                                                        // An extreme is looked up only when table 1 exists
                                                        // and holds at least one entry, so a bar with no
                                                        // crack-width entries gets no label.
                                                        CrackWidthCheckResData actualCrackWidthOne = cr_one.CrackWidthCollection.ContainsKey(1)
                                                            && cr_one.CrackWidthCollection[1].Reinforcement.Count > 0
                                                            ? GetCrackWidthExtremeResult(cr_one, dRDDrawingSetup.CrackWidthResultType, reinfX.UniqueId, out actualExtremeTypeResultCW)
                                                            : null;
                                                        if (actualCrackWidthOne != null) 
                                                        { 
                                                            // Per-bar extremes are labelled in black, reusing
                                                            // the extreme and last-result texts computed once
                                                            // before the loop.
                                                            AddLabelExtremeCrackWidthCheck(matrix, sceneCrack, actualCrackWidthOne, Colors.Black,
                                                                extremeValueActRes, lastResultCW, dRDDrawingSetup.LabelExtremeTextHeight); 
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without single-bar mode, only the governing extreme for
                                        // this bar id over all results gets a black label, and
                                        // only if it is a different record from the one being
                                        // shown. The shown record gets the orange label below.
                                        CrackWidthCheckResData actualCrackWidthLastOne = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, actualCrackWidth.WsReinfDataUniqueId, out actualExtremeTypeResultCW);
                                        if (actualCrackWidthLastOne != null && actualCrackWidthLastOne != actualCrackWidth)
                                        {
                                            AddLabelExtremeCrackWidthCheck(matrix, sceneCrack, actualCrackWidthLastOne, Colors.Black,
                                                extremeValueActRes, lastResultCW, dRDDrawingSetup.LabelExtremeTextHeight);
                                        }
                                    }

                                    if (actualCrackWidth.ExtremeValues != null && actualCrackWidth.ExtremeValues.Count > 0)
                                    {
                                        // The limit-ratio and total names are preferred over the
                                        // others. For example ["wlt", "checkvaluest"] gives
                                        // "checkvaluest". Without any of the three, the first
                                        // listed name is used.
                                        string extremeValueName = actualCrackWidth.ExtremeValues.Any(c => (c.Equals("checkvaluelt") || c.Equals("checkvaluest") || c.Equals("wtot"))) ?
                                            actualCrackWidth.ExtremeValues.FirstOrDefault(c => (c.Equals("checkvaluelt") || c.Equals("checkvaluest") || c.Equals("wtot"))) : actualCrackWidth.ExtremeValues.FirstOrDefault();
                                        if (!string.IsNullOrEmpty(extremeValueName))
                                        {
                                            string lastResult = string.Empty;

                                            // The value name is mapped to the text shown on the
                                            // label; a name outside these six throws
                                            // NotSupportedException.
                                            switch (extremeValueName)
                                            {
                                                case "checkvaluelt":
                                                    lastResult = "wlt / wlt,lim";
                                                    break;
                                                case "checkvaluest":
                                                    lastResult = "wst / wst,lim";
                                                    break;
                                                case "wtot":
                                                    lastResult = "wtot";
                                                    break;
                                                case "wlt":
                                                    lastResult = "wlt";
                                                    break;
                                                case "wst":
                                                    lastResult = "wst";
                                                    break;
                                                case "wsttot":
                                                    lastResult = "wst,tot";
                                                    break;
                                                default:
                                                    throw new NotSupportedException();
                                            }
                                            // The displayed record itself gets a dark orange label
                                            // whose last-result text comes from the mapping above
                                            // rather than from the setting.
                                            AddLabelExtremeCrackWidthCheck(matrix, sceneCrack, actualCrackWidth, Colors.DarkOrange,
                                                extremeValueActRes, lastResult, dRDDrawingSetup.LabelExtremeTextHeight);
                                        }
                                    }
                                }
                            }
                            // The combined scene is returned even when no labels were added.
                            return sceneCrack;
                        }
                    }
                    else if (dRDDrawingSetup.ActualItemTable == 2)
                    {
                        // The tendon record is matched by localization name in table 2, mirroring
                        // the reinforcement case.
                        CrackWidthTendonCheckResData actualCrackWidth = checkResultsData != null && checkResultsData.CrackWidthCollection.ContainsKey(2)
                            ? checkResultsData.CrackWidthCollection[2].Tendon.FirstOrDefault(c => c.LocalizationName == dRDDrawingSetup.SelectedCaseObjectProxyItem.LocalizationName)
                            : null;
                        if (actualCrackWidth != null && dRDDrawingSetup.ActualDetailResultTendon > 0)
                        {
                            var selTndId = model2D.Member.AllTendons.FirstOrDefault(c => c.UniqueId == actualCrackWidth.WsReinfDataUniqueId);
                            // When the selected tendon exists, every line tendon of the member is
                            // collected, without any folder filter.
                            var allTendons = selTndId != null ? model2D.Member.AllTendons.Where(c => c is IReinforcement2DLines).ToList() : null;

                            var sceneCrack = new Scene2D();

                            //pridani sceny s betonem u varianty Only unrenforced zones
                            if (dRDDrawingSetup.CrackWidthUnrenforcedZone && allTendons != null && allTendons.Count > 0)
                            {
                                var allMemberParts = allTendons.FirstOrDefault().GetOwnerMemberParts(model2D.Member);
                                if (allMemberParts != null && allMemberParts.Count > 0)
                                {
                                    var allOperation = allMemberParts.Select(c => c.OperationId).Distinct().ToList();
                                    var allDicScenes = ResultSceneRepository.GetAllScenesConcrete(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                                    foreach (int operationId in allOperation)
                                    {
                                        var sceneConcrete = CheckResultsDetailSceneSummaryConcrete(model2D, operationId, allDicScenes, false);
                                        sceneCrack.AddBlockInsert(sceneConcrete, 1.0, 0.0, new System.Windows.Point(), "", null, "");
                                    }
                                }
                            }

                            // The tendon scene is drawn with the SLS combination and the
                            // crack-width record as its check record, and with no label or value
                            // callbacks.
                            var sceneTendon = CheckResultDetailSceneTendon(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.SLS, actualCrackWidth.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, actualCrackWidth, null, null);
                            if (sceneTendon != null)
                            {
                                sceneCrack.AddBlockInsert(sceneTendon, 1.0, 0.0, new System.Windows.Point(), "", null, "");
                                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                                {
                                    // The tendon texts are driven by the decompression result type
                                    // setting, not by the crack-width result type.
                                    string actualExtremeTypeResultCW = GetCrackWidthTendonPresentValueName(actualCrackWidth, dRDDrawingSetup.DecompressionCheckResultType);
                                    string lastResult = string.Empty;
                                    string extremeValueActRes = string.Empty;
                                    GetCrackWidthTendonExtremeValueNameBySetting(dRDDrawingSetup.DecompressionCheckResultType, actualCrackWidth, actualExtremeTypeResultCW,
                                        out extremeValueActRes, out lastResult);

                                    if (dRDDrawingSetup.ReinforcementExtremeLabelSingleBar)
                                    {
                                        if (allTendons != null && allTendons.Count > 0)
                                        {
                                            var caseObject = model2D.Cases.FirstOrDefault(c => c.LocalizationName == CaseKey);
                                            if (caseObject != null)
                                            {
                                                var checkDataDesign = new DRDModeler.Data.CheckData(myWsData.HeaderData.DesignCode, myWsData.HeaderData.Is3D);
                                                var dicCArray = new Dictionary<int, IDRCalcCase>() { { caseObject.Id, caseObject } };
                                                // The single-case dispatcher here is built on the
                                                // tendon-specific model getter.
                                                var checkDispatcher = new CheckDispatcher(GetModel2dToCheckCrackWidthTndDecompr, DataWs, DRDesignSetup);
                                                if (checkDispatcher.SetCheckResults(dicCArray))
                                                {
                                                    // Each collected tendon gets its own crack-width
                                                    // rerun at the current increment before any
                                                    // per-tendon label is placed.
                                                    foreach (var tendon in allTendons)
                                                    {
                                                        //vypocet na 1 ulozeni a pro WX
                                                        CheckResultsData cr_one = CheckResultsData.Default;
                                                        checkDispatcher.SetCheckResultCrackWidth(cr_one, dicCArray, dRDDrawingSetup.ActualIncrementIndex, checkDataDesign,
                                                            GetSLSModelType(CheckTypeTable.CrackWidth, dRDDrawingSetup.SLSModelType), tendon.UniqueId);
                                                        CrackWidthCheckResData actualCrackWidthOne = cr_one.CrackWidthCollection.ContainsKey(1)
                                                            && cr_one.CrackWidthCollection[1].Reinforcement.Count > 0
                                                            ? GetCrackWidthExtremeResult(cr_one, dRDDrawingSetup.CrackWidthResultType, tendon.UniqueId, out actualExtremeTypeResultCW)
                                                            : null;
                                                        if (actualCrackWidthOne != null)
                                                        {
                                                            AddLabelExtremeCrackWidthCheck(matrix, sceneCrack, actualCrackWidthOne, Colors.Black,
                                                                extremeValueActRes, lastResult, dRDDrawingSetup.LabelExtremeTextHeight);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without single-bar mode, the governing tendon extreme
                                        // gets a black label only when it is not the record
                                        // already shown.
                                        CrackWidthTendonCheckResData actualCrackWidthLastOne = GetCrackWidthTendonExtremeResult(checkResultsData, dRDDrawingSetup.DecompressionCheckResultType, actualCrackWidth.WsReinfDataUniqueId, out actualExtremeTypeResultCW);
                                        if (actualCrackWidthLastOne != null && actualCrackWidthLastOne != actualCrackWidth)
                                        {
                                            AddLabelExtremeCrackWidthTendonCheck(matrix, sceneCrack, actualCrackWidthLastOne, Colors.Black,
                                                extremeValueActRes, lastResult, dRDDrawingSetup.LabelExtremeTextHeight);
                                        }
                                    }

                                    if (actualCrackWidth.ExtremeValues != null && actualCrackWidth.ExtremeValues.Count > 0)
                                    {
                                        // Total strain and total stress are preferred; otherwise
                                        // the first listed extreme name is used.
                                        string extremeValueName = actualCrackWidth.ExtremeValues.Any(c => (c.Equals("epsctot") || c.Equals("sigmasctot"))) ?
                                            actualCrackWidth.ExtremeValues.FirstOrDefault(c => (c.Equals("epsctot") || c.Equals("sigmasctot"))) : actualCrackWidth.ExtremeValues.FirstOrDefault();
                                        if (!string.IsNullOrEmpty(extremeValueName))
                                        {
                                            string lastResultExtreme = string.Empty;

                                            // Only "epsctot" gets a last-result text ("epsc"); any
                                            // other name, such as "sigmasctot", leaves it empty.
                                            if (extremeValueName == "epsctot")
                                                lastResultExtreme = "epsc";

                                            // The displayed tendon record is labelled in dark
                                            // orange, as in the reinforcement case.
                                            AddLabelExtremeCrackWidthTendonCheck(matrix, sceneCrack, actualCrackWidth, Colors.DarkOrange,
                                                extremeValueActRes, lastResultExtreme, dRDDrawingSetup.LabelExtremeTextHeight);
                                        }
                                    }
                                }   
                            }
                            return sceneCrack;
                        }
                    }
                    break;

                case CheckTypeTable.CheckDeflection:
                    {
                        // The deflection record is the first whose case object equals the selected
                        // case.
                        DeflectionCheckResData actualDeflCheck = checkResultsData != null ? checkResultsData.CheckDeflection.Values.FirstOrDefault(
                                    c => c.ItemDescription.CaseObject == dRDDrawingSetup.SelectedCaseObjectItem) : null;
                        if (actualDeflCheck != null)
                        {
                            var allDicScenes = ResultSceneRepository.GetAllScenesConcrete(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                            // The concrete scene for the record's geometry id is the base and is
                            // returned even if nothing is drawn on it.
                            var sceneCheckDeflection = CheckResultsDetailSceneSummaryConcrete(model2D, actualDeflCheck.WsGeomDataId, allDicScenes, true);
                            
                            var resultDrd = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS, null);
                            if (resultDrd != null && resultDrd.HasResult)
                            {
                                // Overlay items are added only when the base scene has non-empty
                                // bounds.
                                if (!sceneCheckDeflection.Bounds.IsEmpty)
                                {
                                    // The deflection overlay always reads the extreme SLS model
                                    // type, whatever the setup's SLS model type is.
                                    var resultIndexValue = CheckDispatcher.GetActualIncrementIndexSLS(resultDrd, dRDDrawingSetup.ActualIncrementIndex, SLSModelType.Extreme);

                                    var allMemberParts = model2D.Member.Parts.OfType<Wall2D>().Where(c => c.IsModelPartConcrete).ToList().ToList();

                                    // The user's result type is saved here because it may be
                                    // overridden for the drawing call and is written back right
                                    // after.
                                    var selType = dRDDrawingSetup.DeflectionCheckResultType;
                                    // When no result type is chosen and the governing deflection
                                    // extreme is "deltaucheck", the setup is switched to
                                    // DeltaUCheck so that the overlay shows that value.
                                    if (dRDDrawingSetup.DeflectionCheckResultType == DeflectionCheckResultType.None && GetExtremeCheckDeflectionName(checkResultsData).Equals("deltaucheck"))
                                        dRDDrawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.DeltaUCheck;

                                    DrawAddItemsInConcreteCheckScene(model2D, dRDDrawingSetup, paletteSetting, resultDrd, actualDeflCheck, allMemberParts, matrix, sceneCheckDeflection, resultIndexValue,
                                        actualDeflCheck.WsGeomDataId, Data.CheckSLSType.Deflection, Data.CheckMaterialType.NotDefined);
                                    // Restores the saved result type so the temporary choice does
                                    // not stay in the setup.
                                    dRDDrawingSetup.DeflectionCheckResultType = selType;
                                }
                            }
                            return sceneCheckDeflection;
                        }
                    }
                    break;

                case CheckTypeTable.Auxiliary:
                    {
                        // Auxiliary results are chosen by the setup's auxiliary result type; any
                        // type without a case here draws nothing.
                        AuxiliaryResultType selAuxType = dRDDrawingSetup.AuxiliaryResultType;
                        switch (selAuxType)
                        {
                            case AuxiliaryResultType.ReinforcementRatio:
                                // The reinforcement-ratio record is matched by the selected case
                                // object.
                                ReinforcementRatioResData actualRatioCheck = checkResultsData != null ? checkResultsData.ReinforcementRatio.Values.FirstOrDefault(
                                                                                  c => c.ItemDescription.CaseObject == dRDDrawingSetup.SelectedCaseObjectItem) : null;
                                if (actualRatioCheck != null)
                                {
                                    var allDicScenes = ResultSceneRepository.GetAllScenesReinforcement(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                                    // The ratio scene is drawn for the record's reinforcement id,
                                    // with the ratio value callback.
                                    return CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.ULS, actualRatioCheck.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null,
                                        AddLabelExtremeReinforcement, GetElement1DValueReinforcementRatio);
                                }
                                break;

                            case AuxiliaryResultType.TensileStrain:
                                // Tensile strain is drawn from the ULS calculation result as a
                                // crack legend scene.
                                var resultDrd = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.ULS, null);
                                if (resultDrd != null)
                                {
                                    Scene2D sceneResLeg = null;
                                    // sceneResLeg starts as null and is filled by the presenter
                                    // through ref; that value is returned as is.
                                    SyneLin.DRDesignPresenter.DRResult2DPresenter.DrawCrackSemaphore2Legende(resultDrd, ref sceneResLeg);
                                    return sceneResLeg;
                                }
                                break;

                            case AuxiliaryResultType.TensorConcrete:
                                // Takes the first ULS record that has any concrete result, not the
                                // record for the selected case.
                                var actualUlsCheckBasic = checkResultsData != null ? checkResultsData.UlsStrength.Values.FirstOrDefault(
                                                                                 c => c.Concrete != null) : null;

                                // The non-averaged concrete detail for the current increment gives
                                // the tensor scene; if none matches, nothing is drawn.
                                var actualConcreteDetailCheck = actualUlsCheckBasic != null && actualUlsCheckBasic.Concrete.DetailResultsNonAverage != null 
                                    ? actualUlsCheckBasic.Concrete.DetailResultsNonAverage.Find(c => c.ResultIndex == dRDDrawingSetup.ActualIncrementIndex) : null;
                                if (actualConcreteDetailCheck != null)
                                {
                                    // The tensor builder gets the detail's own geometry id as an
                                    // extra argument.
                                    var scenedTensors = CheckResultDetailScene_Concrete(model2D, dRDDrawingSetup, paletteSetting,
                                                            actualConcreteDetailCheck, matrix, actualConcreteDetailCheck.WsGeomDataId);

                                    return scenedTensors;
                                }
                                break;
                            case AuxiliaryResultType.ReinforcementModelTypes:
                                // Uses the same record lookup as the ratio case, but draws without
                                // label or value callbacks.
                                ReinforcementRatioResData actualRatioCheck2 = checkResultsData != null ? checkResultsData.ReinforcementRatio.Values.FirstOrDefault(
                                                                                  c => c.ItemDescription.CaseObject == dRDDrawingSetup.SelectedCaseObjectItem) : null;
                                if (actualRatioCheck2 != null)
                                {
                                    var allDicScenes = ResultSceneRepository.GetAllScenesReinforcement(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
                                    return CheckResultDetailSceneReinforcement(model2D, dRDDrawingSetup, paletteSetting, null, CombinationType.ULS, actualRatioCheck2.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null
                                        , null, null);
                                }
                                break;
                        }
                    }
                    break;

                case CheckTypeTable.UlsDeflection:
                    // ULS deflection shows only a legend; a null legend falls through to the empty
                    // scene.
                    var legendScene = CheckResultsLegendScene();
                    if (legendScene != null) return legendScene;
                    break;
            }
            // Common fallback for every branch that found no data to draw.
            return new Scene2D();
        }
    }
}
