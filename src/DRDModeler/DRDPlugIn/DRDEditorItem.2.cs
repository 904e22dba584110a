/*
 * Builds 2D scenes that show check results of a member model in two views: the detail of one
 * concrete ULS calculation case, and one check chosen from a summary check group. The concrete
 * path finds the detail result for the case selected in the drawing setup and draws the summary
 * scene of that operation's walls. It then adds reinforcement, extreme-value labels and a marked
 * point, each only when its setup switch asks for it. The summary path picks a group and a check.
 * Concrete, reinforcement, tendon and bond checks are drawn from scene collections held in fields
 * of this class, with an extreme label and possibly an arrow. SLS stress, crack width,
 * decompression and deflection checks instead temporarily rewrite the shared drawing setup,
 * delegate to CheckResultsDetailScene and then write the setup values back.
 */
#pragma warning disable CA1416 // Validate platform compatibility

using CI.Common.Benchmarking;
using CI.DataModel;
using CI.Diagnostics;
using CI.GiCL2D;
using CI.Presentation2D;
using CI.ServicesCommon;
using CI.ServiceTypes;
using CI.Translation;
using CI.ViewModelPresentations;
using DRDModeler.DRDPlugIn.WCF;
using DRDModeler.Properties;
using DRDModeler.SignalService;
using SyneLin.Controls.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Calculator;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.OpenModel.Model;
using PrideZa.BasicTypesFramework;
using PrideZa.License;
using PrideZa.Translation;
using PrideZa.ViewModel;
using Unity;
using ServiceReference2;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using Unity.Resolution;
using ServiceReferenceLib;
using CI.Common.Collections;
using SyneLin.DRDesignCalculator.Data;
using System.Windows.Markup;
using CI.GiCL3D.General;
using CI.GiCL3D.Velsadex;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, IScriptExecutionContext
	{
        /// <summary>
        /// Looks up the concrete detail result whose CalcCaseId equals the setup's
        /// ActualDetailResultConcrete. It passes that result on to the overload below, with the
        /// same id as the operation id. actualData and its Concrete part must be non-null. txtData
        /// stays null when DetailResults is null or holds no matching case, and the overload then
        /// skips the reinforcement layer and the second label.
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultDetailScene_Concrete(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, UlsStrengthCheckResData actualData, Matrix matrix)
        {
            UlsStrengthCheckConcreteResData txtData = null;
            if (actualData.Concrete.DetailResults != null)
            {
                // List.Find returns null when no detail result matches, which leaves txtData null.
                txtData = actualData.Concrete.DetailResults.Find(res => res.CalcCaseId == dRDDrawingSetup.ActualDetailResultConcrete);
            }
            return CheckResultDetailScene_Concrete(model2D, dRDDrawingSetup, paletteSetting, txtData, matrix, dRDDrawingSetup.ActualDetailResultConcrete);
        }
        /// <summary>
        /// Builds the scene in layers on top of the concrete summary scene for operationId. The
        /// layers are the reinforcement of the parts sharing the case's geometry data,
        /// extreme-value labels of the walls in that operation, and a marker at the selected point.
        /// Each layer is gated by its own drawing-setup switch, so with every switch off the result
        /// is the bare summary scene.
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultDetailScene_Concrete(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, UlsStrengthCheckConcreteResData actConcreteData, Matrix matrix, int operationId)
        {
            CI.SceneDrw2D.Scene2D scene;

            // Maps each concrete scene of the selected table to the member parts it covers; the
            // number of entries is checked further down before labels are placed.
            System.Collections.Generic.IDictionary<CI.SceneDrw2D.Scene2D, System.Collections.Generic.HashSet<SyneLin.DRDesign.MemberPart2D>> scenes = ResultSceneRepository.GetAllScenesConcrete(dRDDrawingSetup.SelectedTable, dRDDrawingSetup);
            scene = CheckResultsDetailSceneSummaryConcrete(model2D, operationId, scenes, true);

            // A missing detail result, or a CalcCaseId of zero or below, means there is no
            // computed case whose geometry data could select the reinforced parts.
            if (dRDDrawingSetup.DrawReinfocement && actConcreteData != null && actConcreteData.CalcCaseId > 0)
            {
                PresentReinforcementInParts(model2D, scene, dRDDrawingSetup, paletteSetting, actConcreteData.WsGeomDataId);
            }

            // Labels are skipped when labelling is off or the result type is Directions.
            if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No &&
                dRDDrawingSetup.ConcreteUlsResultType != ConcreteUlsResultType.Directions)
            {
                // Takes the ULS design combination result; without a computed result no label is
                // added.
                IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.DesignUls, null);
                if (result != null && result.HasResult)
                {
                    // Turns the increment chosen in the setup into an index for this result,
                    // through the helper at the end of the file.
                    int actIncrementIndex = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
                    // Only Wall2D parts whose OperationId matches are searched for extremes, so
                    // parts of other operations get no label.
                    List<MemberPart2D> parts = model2D.Member.Parts.OfType<SyneLin.DRDesign.Wall2D>().Where(x => x.OperationId == operationId).ToList<MemberPart2D>().ToList();
                    // Labels are placed only when more than one scene exists for the selected
                    // table; with a single scene this step adds nothing.
                    if (parts != null && parts.Count > 0 && scenes != null && scenes.Count > 1)
                    {
                        bool allPartComputed = parts.Count > 0 && scenes.Count() > 1;
                        // Maps the setup's result type onto the Element2DValue that the labels
                        // measure.
                        Element2DValue actualResType = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
                        AddLabelExtremeConcrete(scene, matrix, result, parts, actIncrementIndex, actualResType, actualResType, true, allPartComputed, dRDDrawingSetup.LabelExtremeTextHeight, dRDDrawingSetup.SelectedTable);

                        // When the detail result lists its own governing values and the drawn type
                        // is not among them, a second label shows the extreme of the listed
                        // values, so both can be read on one scene.
                        if (actConcreteData != null && actConcreteData.Element2DValues.Count > 0 && !actConcreteData.Element2DValues.Contains((int)actualResType))
                        {
                            MinMaxValue2D exteme = null;
                            string resName = string.Empty;
                            // All listed names are joined into resName, so two values named A and
                            // B give "A, B". The extreme, however, comes from the first listed
                            // value that the switch handles; later values only add their name.
                            foreach (int element2DValue in actConcreteData.Element2DValues)
                            {
                                string name = GetElement2DValueName((Element2DValue)element2DValue);
                                resName = string.IsNullOrEmpty(resName) ? name : string.Format("{0}, {1}", resName, name);
                                if (exteme == null)
                                {
                                    // Stress types are looked up with the last argument true, and
                                    // ratio or internal-force types with false. Any other type
                                    // leaves exteme null, so the next listed value is tried.
                                    switch ((Element2DValue)element2DValue)
                                    {
                                        case Element2DValue.StressNormalTensileZ:
                                        case Element2DValue.StressNormalTensileY:
                                        case Element2DValue.StressCompresiveZ:
                                        case Element2DValue.StressCompresiveY:
                                            exteme = DROveralResultPresenter.GetMaxCriteriaConrete(parts, result, actIncrementIndex, (Element2DValue)element2DValue, true);
                                            break;
                                        case Element2DValue.Ratio:
                                        case Element2DValue.InternalForceCrack:
                                        case Element2DValue.InternalforceNormalCompression:
                                        case Element2DValue.InternalforceNormalTension:
                                        case Element2DValue.InternalforceShear:
                                            exteme = DROveralResultPresenter.GetMaxCriteriaConrete(parts, result, actIncrementIndex, (Element2DValue)element2DValue, false);
                                            break;
                                    }
                                    continue;
                                }
                            }
                            if (exteme != null)
                            {
                                // The second label is keyed to the drawn result type while its
                                // text names the selected values; dark orange sets it apart from
                                // the first label.
                                actualResType = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
                                string extremeName = string.Format("{0} {1}", Resources.ValuePresentedForSelected, resName);
                                AddLabelExtremeConcrete(scene, matrix, result, exteme,
                                    actualResType, extremeName, Colors.DarkOrange,
                                    dRDDrawingSetup.LabelExtremeTextHeight, dRDDrawingSetup.SelectedTable);
                            }
                        }
                    }
                }
            }
            // The stored coordinates are passed with the matrix, which DrawPositionPoint uses to
            // place the marker on the scene.
            if (dRDDrawingSetup.DrawMarkSelectedPoint)
            {
                DRResult2DPresenter.DrawPositionPoint(scene, new Point(dRDDrawingSetup.MarkSelectedPointCoordinatesX, dRDDrawingSetup.MarkSelectedPointCoordinatesY), matrix);
            }
            return scene;
        }
        /// <summary>
        /// Draws reinforcement only inside the walls whose WsGeomDataId matches the given id. The
        /// operation ids of the other parts go into NotDrawnPartOperationIds, so the presenter
        /// leaves those parts out. When no wall matches, nothing is added to the scene.
        /// </summary>
        private void PresentReinforcementInParts(IDRModel2D model2D, CI.SceneDrw2D.Scene2D scene, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, int wsGeomDataId)
        {
            HashSet<MemberPart2D> parts = model2D.Member.Parts.OfType<SyneLin.DRDesign.Wall2D>().ToList<MemberPart2D>().Where(x => x.WsGeomDataId == wsGeomDataId).ToHashSet();
            if (parts != null && parts.Count > 0)
            {
                // The presenter setup is built from the current drawing setup and palette and then
                // forced to draw reinforcement; the only caller in this file has already checked
                // the user's DrawReinfocement switch.
                DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                presenterSetup.DrawReinforcement = true;
                

                presenterSetup.NotDrawnPartOperationIds = GetNonSelectedParts(model2D, parts);
                DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, presenterSetup);
            }
        }

        /// <summary>
		/// Prezentuje na plose aktulalni vysledek
		/// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultsDetailSceneSummary(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, Matrix matrix)
        {
            // With exactly one summary group, that group is taken whatever its CheckId; with
            // several, the group whose CheckId equals ActualDetailResultSummaryCheckId is used. A
            // null checkResultsData, no matching group, or a group without a result or list gives
            // an empty scene.
            SummaryCheckGroupResData group = checkResultsData != null ? (checkResultsData.SummaryGroup.Count == 1 ? checkResultsData.SummaryGroup.Values.FirstOrDefault() : checkResultsData.SummaryGroup.Values.FirstOrDefault(res => res.CheckId == dRDDrawingSetup.ActualDetailResultSummaryCheckId)) : null;
            if (group == null || group.GroupResult == null || group.Results == null)
            {
                return new CI.SceneDrw2D.Scene2D();
            }

            SummaryCheckResData res2Present = null;
            // The group's own check type only decides whether SLS or ULS selection applies; the
            // check actually drawn comes from the setup.
            SummaryCheckResData.SummaryCheckType checkResType = group.GroupResult.CheckType;

            switch(checkResType)
            {
                case SummaryCheckResData.SummaryCheckType.SLSCheck:
                    // A zero SLS selection falls back to the critical check, which the
                    // substitution below then replaces with the highest-valued other check.
                    checkResType = dRDDrawingSetup.ActualDetailResultSLS == 0 ? SummaryCheckResData.SummaryCheckType.CriticalCheckType : dRDDrawingSetup.ActualDetailResultSLS;
                    res2Present = group.Results.Find(res => res.CheckType == checkResType);
                    break;
                case SummaryCheckResData.SummaryCheckType.ULSCheck:
                    // A zero ULS selection falls back to the concrete check.
                    checkResType = dRDDrawingSetup.ActualDetailResultULS == 0 ? SummaryCheckResData.SummaryCheckType.Concrete : dRDDrawingSetup.ActualDetailResultULS;
                    res2Present = group.Results.Find(res => res.CheckType == checkResType);
                    break;
                // Group types other than SLS and ULS throw.
                default:
                    throw new NotImplementedException("CheckResultsDetailSceneSummary");
            }

            
            if(res2Present != null)
            {
                // Evaluated before the substitution below, so the flag reflects the check that was
                // selected. It is true only for a concrete check that carries an item name, and it
                // later decides whether an arrow is drawn.
                bool? invalidCrossSection = checkResType == SummaryCheckResData.SummaryCheckType.Concrete && !string.IsNullOrEmpty(res2Present.ItemName);
                // The check point's X and Z give the 2D position. Like the flag, it is taken
                // before substitution, so the arrow points at the originally selected check.
                Point present2DPoint = new Point(res2Present.CheckPoint.X, res2Present.CheckPoint.Z);
                if(checkResType == SummaryCheckResData.SummaryCheckType.Concrete || checkResType == SummaryCheckResData.SummaryCheckType.CriticalCheckType)
                {
                    // Concrete and CriticalCheckType have no drawing of their own here, so the
                    // highest-valued remaining check is drawn instead. If no other check exists,
                    // a concrete result is drawn as concrete and a critical one gives an empty scene.
                    SummaryCheckResData otherRes = group.Results.Where(c => c.CheckType != SummaryCheckResData.SummaryCheckType.Concrete && c.CheckType != SummaryCheckResData.SummaryCheckType.CriticalCheckType).OrderByDescending(c => c.CheckValue).FirstOrDefault();
                    if (otherRes == null && checkResType == SummaryCheckResData.SummaryCheckType.CriticalCheckType)
                    {
                        return new CI.SceneDrw2D.Scene2D();
                    }
                    res2Present = otherRes ?? res2Present;
                    // Updating the type makes the switch below draw the substituted check rather
                    // than the one selected.
                    checkResType = res2Present.CheckType;
                }

                // Only the concrete, reinforcement, tendon and bond branches reach the arrow step;
                // the SLS branches return their own scene or throw.
                CI.SceneDrw2D.Scene2D scene = null;
                switch (checkResType)
                {
                    case SummaryCheckResData.SummaryCheckType.Concrete:
                        {
                            // Concrete scenes come from the allResultScenesConcrete field, using
                            // the check's OperationId.
                            scene = CheckResultsDetailSceneSummaryConcrete(model2D, res2Present.OperationId, this.allResultScenesConcrete, true);

                            if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                            {
                                IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.DesignUls, null);
                                if (result != null && result.HasResult)
                                {
                                    int actIncrementIndex = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
                                    // Here the extreme normal compression force is searched over
                                    // all Wall2D parts of the member, not only over those of one
                                    // operation.
                                    MinMaxValue2D exteme = DROveralResultPresenter.GetMaxCriteriaConrete(model2D.Member.Parts.OfType<SyneLin.DRDesign.Wall2D>().ToList(), result, actIncrementIndex, Element2DValue.InternalforceNormalCompression, true);
                                    string extremeName = string.Format("{0} {1}", Resources.ValuePresentedFor, GetElement2DValueName(Element2DValue.InternalforceNormalCompression));
                                    AddLabelExtremeConcrete(scene, matrix,
                                        result, exteme,
                                        Element2DValue.InternalforceNormalCompression, extremeName, Colors.Black,
                                        dRDDrawingSetup.LabelExtremeTextHeight, dRDDrawingSetup.SelectedTable);
                                }
                            }

                            break;
                        }
                    case SummaryCheckResData.SummaryCheckType.Reinforcement:
                        {
                            // The reinforcement summary returns a tuple whose first item is the
                            // scene. The check is identified by UniqueId rather than OperationId.
                            scene = CheckResultsDetailSceneSummaryReinfocement(model2D, res2Present.UniqueId, allResultScenesReinforcement).Item1;

                            if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                            {
                                IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.DesignUls, null);
                                if (result != null && result.HasResult)
                                {
                                    int actIncrementIndex = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
                                    // The extreme absolute reinforcement stress is sought over
                                    // every reinforcement of the member.
                                    MinMaxValue1D exteme = DROveralResultPresenter.GetMaxCriteriaReinforcement(model2D.Member.AllReinforcements.ToList<IReinforcement2D>(), result, actIncrementIndex, Element1DValue.ReinforcementStressAbsolute, true);
                                    string extremeName = string.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.ReinforcementStressAbsolute));
                                    AddLabelExtremeReinforcement(scene, matrix,
                                        result, exteme,
                                        Element1DValue.ReinforcementStressAbsolute, extremeName, Colors.Black,
                                        dRDDrawingSetup.LabelExtremeTextHeight);
                                }
                            }

                            break;
                        }
                    case SummaryCheckResData.SummaryCheckType.Tendon:
                        {
                            // Tendon checks use the tendon scene collection and, like
                            // reinforcement checks, are found by UniqueId.
                            scene = CheckResultsDetailSceneSummaryTendon(model2D, res2Present.UniqueId, allResultScenesTendon).Item1;

                            if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                            {
                                IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.DesignUls, null);
                                if (result != null && result.HasResult)
                                {
                                    int actIncrementIndex = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
                                    // The tendon extreme is also measured by
                                    // ReinforcementStressAbsolute, over all tendons of the member.
                                    MinMaxTendonValue1D exteme = DROveralResultPresenter.GetMaxCriteriaTendon(model2D.Member.AllTendons.ToList<ITendon2D>(), result, actIncrementIndex, Element1DValue.ReinforcementStressAbsolute, true);
                                    string extremeName = string.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.ReinforcementStressAbsolute));
                                    AddLabelExtremeTendon(scene, matrix,
                                        result, exteme,
                                        Element1DValue.ReinforcementStressAbsolute, extremeName, Colors.Black,
                                        dRDDrawingSetup.LabelExtremeTextHeight);
                                }
                            }

                            break;
                        }
                    case SummaryCheckResData.SummaryCheckType.BondModel:
                        {
                            // Bond checks reuse the reinforcement summary drawing, but with the
                            // separate bond scene collection.
                            scene = CheckResultsDetailSceneSummaryReinfocement(model2D, res2Present.UniqueId, allResultScenesBondReinforcement).Item1;

                            if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                            {
                                IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.DesignUls, null);
                                if (result != null && result.HasResult)
                                {
                                    int actIncrementIndex = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
                                    MinMaxValue1D exteme = DROveralResultPresenter.GetMaxCriteriaReinforcement(model2D.Member.AllReinforcements.ToList<IReinforcement2D>(), result, actIncrementIndex, Element1DValue.BondSlip, true);
                                    string extremeName = string.Format("{0} {1}", Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.BondStress));
                                    AddLabelExtremeReinforcement(scene, matrix,
                                        result, exteme,
                                        Element1DValue.BondStress, extremeName, Colors.Black,
                                        dRDDrawingSetup.LabelExtremeTextHeight);
                                }
                            }

                            break;
                        }

                    case SummaryCheckResData.SummaryCheckType.StressLimitation:
                        // ExtremeCheckType holds the full type name of the governing check. Only
                        // the three names below are drawn; any other name, or an empty one, gives
                        // an empty scene.
                        if (res2Present != null && !string.IsNullOrEmpty(res2Present.ExtremeCheckType))
                        {
                            // Each branch saves the setup values it changes and switches the setup
                            // to the single stress limitation check with its check-value result.
                            // It then renders through CheckResultsDetailScene and restores the
                            // saved values. The item table type and the selected table are not
                            // restored from saved copies but set to SLSSummary and Summary, so the
                            // setup ends in the summary state whatever it held before.
                            if (res2Present.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ConcreteStressCheckResDataOneCheck"))
                            {
                                StressLimitationResultType resultType = dRDDrawingSetup.StressLimitationResultType;
                                dRDDrawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.Concrete;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.StressLimitation;
                                int actDetailResultConcrete = dRDDrawingSetup.ActualDetailResultConcrete;
                                // Concrete stress checks are located by OperationId, while the
                                // reinforcement and tendon checks below use UniqueId.
                                dRDDrawingSetup.ActualDetailResultConcrete = res2Present.OperationId;

                                CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                                dRDDrawingSetup.StressLimitationResultType = resultType;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                                dRDDrawingSetup.ActualDetailResultConcrete = actDetailResultConcrete;

                                return scenef;
                            }
                            else if (res2Present.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ReinforcementStressCheckResDataOneCheck"))
                            {
                                StressLimitationResultType resultType = dRDDrawingSetup.StressLimitationResultType;
                                dRDDrawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.Reinforcement;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.StressLimitation;
                                int actDetailResultReinforcement = dRDDrawingSetup.ActualDetailResultReinforcement;
                                dRDDrawingSetup.ActualDetailResultReinforcement = res2Present.UniqueId;
                                SLSModelType actModelType = dRDDrawingSetup.SLSModelType;
                                // Reinforcement and tendon stress views also switch to the Extreme
                                // SLS model, and the previous model type is put back after
                                // rendering.
                                dRDDrawingSetup.SLSModelType = SLSModelType.Extreme;

                                CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                                dRDDrawingSetup.StressLimitationResultType = resultType;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                                dRDDrawingSetup.ActualDetailResultReinforcement = actDetailResultReinforcement;
                                dRDDrawingSetup.SLSModelType = actModelType;

                                return scenef;
                            }
                            else if (res2Present.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.TendonStressCheckResDataOneCheck"))
                            {
                                StressLimitationResultType resultType = dRDDrawingSetup.StressLimitationResultType;
                                dRDDrawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.Tendon;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.StressLimitation;
                                int actDetailResultTendon = dRDDrawingSetup.ActualDetailResultTendon;
                                dRDDrawingSetup.ActualDetailResultTendon = res2Present.UniqueId;
                                SLSModelType actModelType = dRDDrawingSetup.SLSModelType;
                                dRDDrawingSetup.SLSModelType = SLSModelType.Extreme;

                                CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                                dRDDrawingSetup.StressLimitationResultType = resultType;
                                dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                                dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                                dRDDrawingSetup.ActualDetailResultTendon = actDetailResultTendon;
                                dRDDrawingSetup.SLSModelType = actModelType;

                                return scenef;
                            }
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    case SummaryCheckResData.SummaryCheckType.CrackWidth:
                        // Crack width is shown through the reinforcement table of the crack width
                        // view, with the first item table and the unreinforced zone switched off.
                        // Every changed value except the table type and the selected table is
                        // saved and restored around the call.
                        if (res2Present != null)
                        {
                            CrackWidthResultType resultType = dRDDrawingSetup.CrackWidthResultType;
                            bool unrenforcedZone = dRDDrawingSetup.CrackWidthUnrenforcedZone;
                            dRDDrawingSetup.CrackWidthResultType = CrackWidthResultType.CheckValue;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.Reinforcement;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.CrackWidth;
                            int actItemTable = dRDDrawingSetup.ActualItemTable;
                            dRDDrawingSetup.ActualItemTable = 1;
                            int actDetailResultReinforcement = dRDDrawingSetup.ActualDetailResultReinforcement;
                            dRDDrawingSetup.ActualDetailResultReinforcement = res2Present.UniqueId;
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = false;

                            CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                            dRDDrawingSetup.CrackWidthResultType = resultType;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                            dRDDrawingSetup.ActualItemTable = actItemTable;
                            dRDDrawingSetup.ActualDetailResultReinforcement = actDetailResultReinforcement;
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = unrenforcedZone;

                            return scenef;
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    case SummaryCheckResData.SummaryCheckType.DecompressionCheck:
                        // Decompression reuses the crack width view, but through the tendon table
                        // and the tendon detail id; otherwise it mirrors the crack width branch.
                        if (res2Present != null)
                        {
                            CrackWidthResultType resultType = dRDDrawingSetup.CrackWidthResultType;
                            bool unrenforcedZone = dRDDrawingSetup.CrackWidthUnrenforcedZone;
                            dRDDrawingSetup.CrackWidthResultType = CrackWidthResultType.CheckValue;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.Tendon;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.CrackWidth;
                            int actItemTable = dRDDrawingSetup.ActualItemTable;
                            dRDDrawingSetup.ActualItemTable = 1;
                            int actDetailResultTendon = dRDDrawingSetup.ActualDetailResultTendon;
                            dRDDrawingSetup.ActualDetailResultTendon = res2Present.UniqueId;
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = false;

                            CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                            dRDDrawingSetup.CrackWidthResultType = resultType;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                            dRDDrawingSetup.ActualItemTable = actItemTable;
                            dRDDrawingSetup.ActualDetailResultTendon = actDetailResultTendon;
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = unrenforcedZone;

                            return scenef;
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    case SummaryCheckResData.SummaryCheckType.DeflectionCheck:
                        // Deflection is drawn from the concrete table of the deflection view with
                        // the first item table. No detail id is changed, so the one already in the
                        // setup is used.
                        if (res2Present != null)
                        {
                            DeflectionCheckResultType resultType = dRDDrawingSetup.DeflectionCheckResultType;
                            dRDDrawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.CheckValue;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.Concrete;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.CheckDeflection;
                            int actItemTable = dRDDrawingSetup.ActualItemTable;
                            dRDDrawingSetup.ActualItemTable = 1;

                            CI.SceneDrw2D.Scene2D scenef = CheckResultsDetailScene(model2D, dRDDrawingSetup, paletteSetting, checkResultsData);
                            dRDDrawingSetup.DeflectionCheckResultType = resultType;
                            dRDDrawingSetup.ActualItemTableType = ItemTableType.SLSSummary;
                            dRDDrawingSetup.SelectedTable = CheckTypeTable.Summary;
                            dRDDrawingSetup.ActualItemTable = actItemTable;

                            return scenef;
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    // Check types without a branch here throw.
                    default:
                        throw new NotImplementedException("CheckResultsDetailScene");
                }

                // The arrow marks a concrete check that carries an item name and takes its length
                // from the scene, so it needs a scene with non-empty bounds.
                if (scene != null && !scene.Bounds.IsEmpty && (invalidCrossSection == true))
                {
                    // The direction (1, -2) normalised is about (0.447, -0.894). The size is 15%
                    // of the larger side of the bounds: bounds of 4 by 10 give 1.5, so the end
                    // lies about (0.67, -1.34) from the start.
                    Vector resDirection = new Vector(1, -2);
                    resDirection.Normalize();
                    double size = Math.Max(scene.Bounds.Height, scene.Bounds.Width) * 0.15;
                    // Only the start point goes through the matrix; the offset is added
                    // untransformed, so the arrow's length follows the scene bounds and not the
                    // matrix.
                    Point start = matrix.Transform(present2DPoint);
                    Point end = start + (resDirection * size);

                    // The arrow is red when the last increment did not apply all load or the check
                    // value is greater than its limit, and dark green otherwise.
                    Color arrowColor = res2Present.NotAppliedAllLoadLastIncrement || CI.GiCL2D.Extension.IsGreater(res2Present.CheckValue, res2Present.LimitCheckValue) ? Colors.Red : Colors.DarkGreen;
                    CI.SceneDrw2D.Scene2D arrow = DROveralResultPresenter.DrawArrow(start, end, arrowColor);
                    if(arrow != null)
                    {
                        // The arrow is already built at transformed positions, so it is inserted
                        // at the zero point.
                        scene.AddBlockInsert(arrow, 1, 0, new Point(), "", null);
                    }
                }

                return scene;
            }
            
            // No check of the selected type in the group gives an empty scene.
            return new CI.SceneDrw2D.Scene2D();
        }

        /// <summary>
        /// Passes the setup's increment index and arc-length increment type to CheckDispatcher,
        /// which resolves them against the given result.
        /// </summary>
        private int GetActualIncrementIndexFromSetup(IDRDResultNonLinear res, IDRDDrawingSetup drawSetup) => CheckDispatcher.GetActualIncrementIndex(res, drawSetup.ActualIncrementIndex, drawSetup.ArcLengthIncremetType);
    }
}
