/*
 * Builds the 2D result scenes for the serviceability checks: stress limitation in reinforcement,
 * stress limitation in tendons, crack-width places on walls, and the crack-width check. Each Get
 * method first finds a nonlinear result. Where check results hold a matching entry, it takes the
 * calculation case whose Id equals that entry's case GUID and asks a new CheckDispatcher for it;
 * otherwise it falls back to the combination result for drawing. The stress and crack-width check
 * getters pass a Create method as a callback to GetResultSceneFromRepository. Each Create method
 * prepares per-part scenes, draws values with a palette and legend, and stores them through
 * ResultSceneRepository.AddResultScene. The getters then add load, reinforcement, member-name and
 * extreme-value overlays, or return a "not calculated" scene when there is no result.
 */
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using DRDModeler;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
    {
        #region StressLimitation Reinforcement
        /// <summary>
        /// Returns the reinforcement stress-limitation scene. The result comes from the case of the
        /// first reinforcement stress entry, or else from the SLS combination. It returns an empty
        /// Scene2D when the repository yields no scene, and NotCalculatedScene when there is no
        /// result or the result has no values. sceneLegend is whatever GetResultSceneFromRepository
        /// sets, and null on the not-calculated path.
        /// </summary>
        private Scene2D GetResultSceneStressLimitationReinforcement(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, IList<IReinforcement2D> bars, out Scene2D sceneLegend)
        {
            // Assigned up front so that the not-calculated branch, which never reaches the
            // repository call, still leaves the out parameter defined.
            sceneLegend = null;

            //  Вычислы ресалт в кейсах нагрузки
            IDRDResultNonLinear drdResult = null;
            // Only the first stress entry with item type Reinforcement is looked at. If Stress is
            // empty, that entry is missing, or no case has its GUID, drdResult stays null and the
            // combination fallback below runs.
            if (checkResultsData != null && checkResultsData.Stress.Count > 0)
            {
                StressCheckResData firstStress = checkResultsData.Stress.Values.FirstOrDefault(c => c.ActualItemType == ItemTableType.Reinforcement);
                IDRCalcCase calcCase = firstStress != null ? model2D.Cases.FirstOrDefault(c => c.Id == firstStress.ActualCaseGuid) : null;
                if (calcCase != null)
                {
                    // A fresh dispatcher is built on each call from the model delegate, the
                    // workspace data and the design setup.
                    CheckDispatcher dispatcher = new CheckDispatcher(GetModelFromSetup, DataWs, DRDesignSetup);
                    drdResult = dispatcher.GetDRDResultForCalcCase(calcCase);
                }
            }

            // Вычислы комбинации 
            if (drdResult == null)// условие выполняется в случае когда нажата кнопка расчет но не считались кейсы
                drdResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS);

            // A result object without computed values is handled the same as a missing one.
            if (drdResult != null && drdResult.HasResult)
            {
                // The governing entry is the stress entry whose CheckValue equals
                // ActualCheckValue. The null-conditional keeps it null when checkResultsData is
                // null, and every later use guards against that.
                StressCheckResData extremeData = checkResultsData?.Stress.Values.FirstOrDefault(c => c.CheckValue == checkResultsData.ActualCheckValue);
                // The model type is read only through the reinforcement extreme. A null or empty
                // string leaves the result's active model unchanged.
                string modelType = extremeData != null && extremeData.Reinforcement != null && extremeData.Reinforcement.Extreme != null ? extremeData.Reinforcement.Extreme.ModelType : null;
                // Switching the active model before the repository call means the scenes and the
                // extreme label are drawn for the model that produced the extreme.
                if (!string.IsNullOrEmpty(modelType))
                {
                    (drdResult as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
                }
                // CreateScenesStressLimitationReinforcement goes in as the callback that builds
                // and stores the scenes for this check.
                Scene2D scene = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult, CreateScenesStressLimitationReinforcement, out sceneLegend);
                if (scene == null)
                {
                    // A null scene gives an empty scene rather than the not-calculated
                    // placeholder, so no overlays are drawn.
                    return new CI.SceneDrw2D.Scene2D();
                }

                // The overlays below are drawn into the scene returned from the repository.
                if (dRDDrawingSetup.DrawInputLoad)
                {
                    PresentInputLoad(model2D, drdResult, scene, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType);
                }

                //  Вычисление и представление сцен арматуры и связанных с ней значений.
                //  Pouzije se pro to přechodová metoda, která postupně bude přesunována do knihovny.
                if (dRDDrawingSetup.DrawReinfocement)
                {
                    // The presenter setup starts from the drawing setup and palette. Reinforcement
                    // drawing and result diameters are then forced on for this view.
                    DRModel2DPresenterSetup setup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    setup.DrawReinforcement = true;
                    setup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, setup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
                }

                // Scale(1, k) leaves the first coordinate unchanged and multiplies the second by
                // ExceededScaleZ. For example, with a value of 2, the point (3, 1) maps to (3, 2).
                Matrix scale = new Matrix();
                scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                // The increment index is derived from the result, the setup's index and the SLS
                // model type chosen for the selected table. It is the same computation the Create
                // method performs.
                int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndexSLS(drdResult, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

                // The extreme label needs the label setting to be anything but No and a governing
                // entry with a reinforcement part.
                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No && extremeData != null && extremeData.Reinforcement != null)
                {
                    ReinforcementStressCheckResDataOneCheck result = extremeData.Reinforcement.Extreme;
                    var stressLimitResultType = dRDDrawingSetup.StressLimitationResultType;

                    // The stress-limitation result type is cast to int and passed for both type
                    // arguments, with both flags false.
                    AddLabelExtremeReinforcementCheck(scene, scale, drdResult, bars, actualIncrementIndex, (int)stressLimitResultType, (int)stressLimitResultType, false, false, result, dRDDrawingSetup.LabelExtremeTextHeight);
                }

                return scene;
            }
            else
            {
                // Reached when no case result and no combination result with values exist.
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }

        /// <summary>
        /// Из функции GetResultSceneStressLimitationReinforcement формирует сцену с примитивами отрисовки напряжений.
        /// </summary>
        /// <returns>Если расчитать сцену не удалось, просто не отрисовываем</returns>
        private bool CreateScenesStressLimitationReinforcement(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            // Pole pro legendu
            Scene2D legend = null;
            // Same vertical-only scaling as in the getter, applied to the drawn values and the
            // mesh.
            Matrix scale = new Matrix();
            scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

            //  Převezme index representativní obálky nebo frekvenční/kvaziperm. kombinace pro vykreslení armatury.
            int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

            // The single-bar label option from the setup is passed on to scene preparation.
            bool displayLabelEachBar = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            // Preparation gets the raw setup increment index. The SLS-adjusted index computed
            // above is used only for drawing values.
            IDictionary<Scene2D, ReinforcementScene> sceneWithResult = PrepareSceneReinforcement(
                drdResult: result,
                model2D: model2D,
                dRDDrawingSetup: dRDDrawingSetup,
                paletteSetting: paletteSetting,
                actualIncrementIndex: dRDDrawingSetup.ActualIncrementIndex,
                arcLengthIncremetType: dRDDrawingSetup.ArcLengthIncremetType,
                drawMemberLabel: false,
                drawRCMemberLabel: false,
                drawReinforcementModel: false,
                displayLabelEachBar: displayLabelEachBar,
                drawRCLengthReinforcementModel: true,
                legendScene: out Scene2D preparedLegend);

            // With no prepared scenes, nothing is drawn or stored, and false is returned.
            if (sceneWithResult.Count == 0)
            {
                return false;
            }

            bool drawMeshReinfMemberLabel = dRDDrawingSetup.DrawMeshReinfMemberLabel;
            bool drawMeshReinfNodeLabel = dRDDrawingSetup.DrawMeshReinfNodeLabel;
            bool drawMeshReinf = dRDDrawingSetup.DrawMeshReinf;
            double reinforcementResultScale = dRDDrawingSetup.ReinforcementResultScale;
            // Looks up the SLS stress check for reinforcement. Without it, false is returned and
            // nothing is stored, even though scenes were prepared.
            var actualCheck = GetSLSResultCheck(DRDModeler.Data.CheckSLSType.CheckStress, DRDModeler.Data.CheckMaterialType.Reinforcement);
            if (actualCheck != null)
            {
                // The check value pairs the check name with the coefficient that
                // SetupCoefficient.GetValue reads from the design setup by the check's reference.
                CheckValue1D checkValue = new SyneLin.DRDesignCalculator.Check.StressLimitationCheckValue1D(actualCheck.CheckName, DRDModeler.Data.SetupCoefficient.GetValue(DRDesignSetup, actualCheck.CheckReference));
                // CheckValue draws the ratio σs/σlim through CheckValueConverter with an empty
                // value name. Sigma draws the stress named "sigmas" through StressConverter. Any
                // other type draws no values, yet the scenes are still stored. The presenter fills
                // legend by ref.
                switch (dRDDrawingSetup.StressLimitationResultType)
                {
                    case StressLimitationResultType.CheckValue:
                        DRCheck1DPresenter.DrawReinforcementValue(sceneWithResult, checkValue, string.Empty, new CheckValueConverter(), model2D, result, reinforcementResultScale, scale, actualIncrementIndex, TypePresentationReinforcement.SmoothColor, true, PaletteType.ReinforcementCheckValue, "σs/σlim", ref legend);
                        break;
                    case StressLimitationResultType.Sigma:
                        DRCheck1DPresenter.DrawReinforcementValue(sceneWithResult, checkValue, "sigmas", new StressConverter(), model2D, result, reinforcementResultScale, scale, actualIncrementIndex, TypePresentationReinforcement.SmoothColor, true, PaletteType.ReinforcementCheckValue, "σs", ref legend);
                        break;
                }

                // The mesh, with optional member and node labels, is drawn on the same prepared
                // scenes with the same scale.
                if (drawMeshReinf)
                {
                    DRResult1DPresenter.DrawMesh(sceneWithResult, model2D, result, drawMeshReinfMemberLabel, drawMeshReinfNodeLabel, scale);
                }
                // Stores the scenes and legend under the StressLimitation table for this drawing
                // setup, then reports success.
                ResultSceneRepository.AddResultScene(CheckTypeTable.StressLimitation, dRDDrawingSetup, sceneWithResult, legend);

                return true;
            }

            return false;
        }
        #endregion

        #region StressLimitation Tendon
        /// <summary>
        /// Counterpart of the reinforcement method for tendons. The case is taken from the first
        /// stress entry of item type Tendon, and the model type and extreme label come from the
        /// tendon part of the governing entry. Null and fallback handling are the same: an empty
        /// scene when the repository gives none, and NotCalculatedScene when there is no result.
        /// </summary>
        private Scene2D GetResultSceneStressLimitationTendon(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, IList<ITendon2D> bars, out Scene2D sceneLegend)
        {
            // Defined before any branch so the not-calculated path also returns a null legend.
            sceneLegend = null;

            //  Вычислы ресалт в кейсах нагрузки
            IDRDResultNonLinear drdResult = null;
            if (checkResultsData != null && checkResultsData.Stress.Count > 0)
            {
                // Only tendon stress entries are considered. With none, or no matching case, the
                // SLS combination fallback runs.
                StressCheckResData firstStress = checkResultsData.Stress.Values.FirstOrDefault(c => c.ActualItemType == ItemTableType.Tendon);
                IDRCalcCase calcCase = firstStress != null ? model2D.Cases.FirstOrDefault(c => c.Id == firstStress.ActualCaseGuid) : null;
                if (calcCase != null)
                {
                    // As for reinforcement, a new dispatcher is built per call to compute the case
                    // result.
                    CheckDispatcher dispatcher = new CheckDispatcher(GetModelFromSetup, DataWs, DRDesignSetup);
                    drdResult = dispatcher.GetDRDResultForCalcCase(calcCase);
                }
            }

            // Вычислы комбинации 
            if (drdResult == null)// условие выполняется в случае когда нажата кнопка расчет но не считались кейсы
                drdResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS);

            if (drdResult != null && drdResult.HasResult)
            {
                // Picks the stress entry whose CheckValue equals ActualCheckValue. It stays null
                // when checkResultsData is null.
                StressCheckResData extremeData = checkResultsData?.Stress.Values.FirstOrDefault(c => c.CheckValue == checkResultsData.ActualCheckValue);
                // The model type is read from the tendon extreme. An empty value keeps the
                // result's current active model.
                string modelType = extremeData != null && extremeData.Tendon != null && extremeData.Tendon.Extreme != null ? extremeData.Tendon.Extreme.ModelType : null;
                if (!string.IsNullOrEmpty(modelType))
                {
                    (drdResult as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
                }
                // CreateScenesStressLimitationTendon is the callback used to build and store the
                // tendon scenes.
                Scene2D scene = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult, CreateScenesStressLimitationTendon, out sceneLegend);
                if (scene == null)
                {
                    // No repository scene gives an empty scene without overlays.
                    return new CI.SceneDrw2D.Scene2D();
                }

                if (dRDDrawingSetup.DrawInputLoad)
                {
                    PresentInputLoad(model2D, drdResult, scene, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType);
                }

                //  Вычисление и представление сцен арматуры и связанных с ней значений.
                //  Pouzije se pro to přechodová metoda, která postupně bude přesunována do knihovny.
                if (dRDDrawingSetup.DrawReinfocement)
                {
                    // The reinforcement overlay uses the same forced setup as in the reinforcement
                    // view.
                    DRModel2DPresenterSetup setup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    setup.DrawReinforcement = true;
                    setup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, setup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
                }

                // Second coordinate scaled by ExceededScaleZ. The first is unchanged.
                Matrix scale = new Matrix();
                scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndexSLS(drdResult, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

                // The tendon extreme label needs a non-No label setting and a governing entry with
                // a tendon part.
                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No && extremeData != null && extremeData.Tendon != null)
                {
                    TendonStressCheckResDataOneCheck result = extremeData.Tendon.Extreme;
                    var stressLimitResultType = dRDDrawingSetup.StressLimitationResultType;

                    // As for reinforcement, the result type is passed as the same int for both
                    // type arguments.
                    AddLabelExtremeTendonCheck(scene, scale, drdResult, bars, actualIncrementIndex, (int)stressLimitResultType, (int)stressLimitResultType, false, false, result, dRDDrawingSetup.LabelExtremeTextHeight);
                }

                return scene;
            }
            else
            {
                // No case result and no combination result with values.
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }

        /// <summary>
        /// Из функции GetResultSceneStressLimitationTendon формирует сцену с примитивами отрисовки напряжений.
        /// </summary>
        /// <returns>Если расчитать сцену не удалось, просто не отрисовываем</returns>
        private bool CreateScenesStressLimitationTendon(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            // Pole pro legendu
            Scene2D legend = null;
            // Vertical-only scaling shared by the value drawing and the mesh.
            Matrix scale = new Matrix();
            scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

            //  Převezme index representativní obálky nebo frekvenční/kvaziperm. kombinace pro vykreslení armatury.
            int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

            // Tendon scenes reuse the reinforcement single-bar label option.
            bool displayLabelEachBar = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            // As in the reinforcement version, the raw setup increment index is used for
            // preparation, and the SLS-adjusted index for drawing.
            IDictionary<Scene2D, TendonScene> sceneWithResult = PrepareSceneTendon(
                drdResult: result,
                model2D: model2D,
                dRDDrawingSetup: dRDDrawingSetup,
                paletteSetting: paletteSetting,
                actualIncrementIndex: dRDDrawingSetup.ActualIncrementIndex,
                arcLengthIncremetType: dRDDrawingSetup.ArcLengthIncremetType,
                drawMemberLabel: false,
                drawRCMemberLabel: false,
                drawReinforcementModel: false,
                displayLabelEachBar: displayLabelEachBar,
                drawRCLengthReinforcementModel: true,
                legendScene: out Scene2D preparedLegend);

            // Nothing prepared means nothing stored, and false is returned.
            if (sceneWithResult.Count == 0)
            {
                return false;
            }

            bool drawMeshReinfMemberLabel = dRDDrawingSetup.DrawMeshReinfMemberLabel;
            bool drawMeshReinfNodeLabel = dRDDrawingSetup.DrawMeshReinfNodeLabel;
            bool drawMeshReinf = dRDDrawingSetup.DrawMeshReinf;
            double reinforcementResultScale = dRDDrawingSetup.ReinforcementResultScale;
            // The tendon variant asks for the stress check on the Tendons material type. Without
            // it, false is returned.
            var actualCheck = GetSLSResultCheck(DRDModeler.Data.CheckSLSType.CheckStress, DRDModeler.Data.CheckMaterialType.Tendons);
            if (actualCheck != null)
            {
                
                // Check name plus the coefficient read from the design setup by the check
                // reference.
                CheckValue1D checkValue = new SyneLin.DRDesignCalculator.Check.StressLimitationCheckValue1D(actualCheck.CheckName, DRDModeler.Data.SetupCoefficient.GetValue(DRDesignSetup, actualCheck.CheckReference));
                // CheckValue draws σp/σlim through CheckValueConverter. Sigma draws the value
                // named "sigmas" through StressConverter with the σp label. Both use the
                // reinforcement check-value palette with smooth colouring.
                switch (dRDDrawingSetup.StressLimitationResultType)
                {
                    case StressLimitationResultType.CheckValue:
                        DRCheck1DPresenter.DrawTendonValue(sceneWithResult, checkValue, string.Empty, new CheckValueConverter(), model2D, result, reinforcementResultScale, scale, actualIncrementIndex, TypePresentationReinforcement.SmoothColor, true, PaletteType.ReinforcementCheckValue, "σp/σlim", ref legend);
                        break;
                    case StressLimitationResultType.Sigma:
                        DRCheck1DPresenter.DrawTendonValue(sceneWithResult, checkValue, "sigmas", new StressConverter(), model2D, result, reinforcementResultScale, scale, actualIncrementIndex, TypePresentationReinforcement.SmoothColor, true, PaletteType.ReinforcementCheckValue, "σp", ref legend);
                        break;
                }

                // Optional mesh overlay on the tendon scenes.
                if (drawMeshReinf)
                {
                    DRResult1DPresenter.DrawMesh(sceneWithResult, model2D, result, drawMeshReinfMemberLabel, drawMeshReinfNodeLabel, scale);
                }
                // Tendon scenes are stored under the same StressLimitation table as reinforcement,
                // keyed also by the drawing setup.
                ResultSceneRepository.AddResultScene(CheckTypeTable.StressLimitation, dRDDrawingSetup, sceneWithResult, legend);

                return true;
            }

            return false;
        }
        #endregion

        #region CrackWidth Auxciliary reinforcement
        /// <summary>
        /// Draws crack-width places on wall parts from the frequent/quasi-permanent combination
        /// result. It takes no check results and does not use the scene repository.
        /// </summary>
        private Scene2D GetResultSceneCrackWidthAuxiliary(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D sceneLegend)
        {
            // Never reassigned here. The legend drawn below goes to myLegendScene instead.
            sceneLegend = null;

            // Uses the frequent/quasi-permanent combination, not the SLS combination used by the
            // other views.
            var drdResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.FrequentQuasiPermanent);
            if (drdResult != null && drdResult.HasResult)
            {
                Scene2D scene = new Scene2D();

                // One entry maps the new scene to the set of the member's Wall2D parts, so only
                // walls receive the semaphore.
                var membersParts = new Dictionary<Scene2D, HashSet<MemberPart2D>>();
                Matrix scale = new Matrix();
                scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);
                // The index comes from GetActualIncrementIndexFromSetup rather than the
                // SLS-specific dispatcher method.
                int actualIncrementIndex = GetActualIncrementIndexFromSetup(drdResult, dRDDrawingSetup);
                membersParts.Add(scene, model2D.Member.Parts.OfType<Wall2D>().ToHashSet<MemberPart2D>());
                // The tension crack-width limit drives the semaphore. The flag passed is the
                // negation of DrawResultOnSegmentPart, and the legend is written by ref into
                // myLegendScene.
                DRResult2DPresenter.DrawCrackSemaphore2(membersParts, dRDDrawingSetup.CrackWidthLimitTension, model2D, drdResult, scale, actualIncrementIndex,
                                       !dRDDrawingSetup.DrawResultOnSegmentPart, ref myLegendScene);
                // Model, reinforcement and loads are drawn into the same scene with factor 1.0,
                // according to the setup's reinforcement and input-load flags.
                DrawModelInResultScene(drdResult, model2D, dRDDrawingSetup, paletteSetting, scene, 1.0, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType,
                    dRDDrawingSetup.DrawReinfocement, dRDDrawingSetup.DrawInputLoad, false, false);

                // The scene returned is the one produced by AddHeaderToScene with the crack-width
                // tension places resource text.
                return AddHeaderToScene(scene, -0.004, DRDModeler.Properties.Resources.CrackWidthTensionPlaces);
            }
            else
            {
                // No frequent/quasi-permanent result or no values.
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }

        #endregion

        #region CrackWidth Check
        /// <summary>
        /// Crack-width check scene. It can combine an optional unreinforced-zone scene and the
        /// crack-width scene as block inserts in a new scene, then adds overlays and an extreme
        /// label. It returns NotCalculatedScene when there is no result or when the finished scene
        /// has empty bounds.
        /// </summary>
        private Scene2D GetResultSceneCrackWidthCheck(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, out Scene2D sceneLegend)
        {
            // Stays null if no result is found. Otherwise the crack-width lookup's legend is the
            // last one written.
            sceneLegend = null;

            // The inner block only scopes the case lookup and the fallback.
            IDRDResultNonLinear drdResult = null;
            {
                // Requires the collection to hold the CheckCrackWidth key with at least one
                // reinforcement entry. Otherwise the SLS combination fallback is used.
                if (checkResultsData != null && checkResultsData.CrackWidthCollection.ContainsKey((int)SyneLin.DRDesignCalculator.Check.CheckParameter.CheckCrackWidth) 
                    && checkResultsData.CrackWidthCollection[(int)SyneLin.DRDesignCalculator.Check.CheckParameter.CheckCrackWidth].Reinforcement.Count > 0)
                {
                    // The first reinforcement crack entry supplies the case GUID.
                    CrackWidthCheckResData firstCrack = checkResultsData.CrackWidthCollection[(int)SyneLin.DRDesignCalculator.Check.CheckParameter.CheckCrackWidth].Reinforcement.FirstOrDefault();
                    IDRCalcCase calcCase = firstCrack != null ? model2D.Cases.FirstOrDefault(c => c.Id == firstCrack.ActualCaseGuid) : null;
                    if (calcCase != null)
                    {
                        // A new dispatcher computes the result of the matched case.
                        CheckDispatcher dispatcher = new CheckDispatcher(GetModelFromSetup, DataWs, DRDesignSetup);
                        drdResult = dispatcher.GetDRDResultForCalcCase(calcCase);
                    }
                }

                // Вычислы комбинации 
                if (drdResult == null)// условие выполняется в случае когда нажата кнопка расчет но не считались кейсы
                    drdResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS);
            }

            if (drdResult != null && drdResult.HasResult)
            {
                // A fresh container scene. Repository scenes are added to it as block inserts, not
                // returned directly.
                Scene2D scene = new Scene2D();

                // The result type is switched to UnrenforcedZone for the zone lookup only, and
                // restored before the crack-width lookup. Without the restore, the second lookup
                // would also run with the zone type.
                if (dRDDrawingSetup.CrackWidthUnrenforcedZone)
                {
                    // Зона в случае нерармированного сечения
                    CrackWidthResultType preserve = dRDDrawingSetup.CrackWidthResultType;
                    dRDDrawingSetup.CrackWidthResultType = CrackWidthResultType.UnrenforcedZone;
                    // This lookup's legend is overwritten by the crack-width lookup below.
                    Scene2D zonesScene = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult, CreateScenesCrackZones, out sceneLegend);
                    dRDDrawingSetup.CrackWidthResultType = preserve;

                    if (zonesScene != null)
                    {
                        // Inserts the zone scene as a block at the origin point.
                        scene.AddBlockInsert(zonesScene, 1, 0, new Point(), string.Empty, null);
                    }
                }

                Scene2D checkScene = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult, CreateScenesCrackWidth, out sceneLegend);
                // With no crack-width scene, the container is returned as is. It may hold only
                // zones, or be empty, and gets no overlays.
                if (checkScene == null)
                {
                    return scene;
                }

                scene.AddBlockInsert(checkScene, 1, 0, new Point(), string.Empty, null);

                // Overlays from here on are drawn into the container scene.
                if (dRDDrawingSetup.DrawInputLoad)
                {
                    PresentInputLoad(model2D, drdResult, scene, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType);
                }

                if (dRDDrawingSetup.DrawReinfocement)
                {
                    // Same forced reinforcement presenter setup as the stress views.
                    DRModel2DPresenterSetup setup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    setup.DrawReinforcement = true;
                    setup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, setup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
                }

                // Vertical-only scaling by ExceededScaleZ, used for the extreme label.
                Matrix scale = new Matrix();
                scale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                // Same SLS-adjusted increment index as in the stress views.
                int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndexSLS(drdResult, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

                if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No)
                {
                    string extremeModelType = string.Empty;
                    // Fetches the extreme crack-width entry for the current result type, along
                    // with its model type.
                    CrackWidthCheckResData result = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out extremeModelType);
                    if (result != null)
                    {
                        string crackWidthValueName = string.Empty;
                        string patternToPresent = string.Empty;
                        // A label is added only when a pattern and a value name can be found for
                        // the current result type.
                        if(GetCrackWidthExtremeValueNameBySetting(dRDDrawingSetup.CrackWidthResultType, result, extremeModelType, out patternToPresent, out crackWidthValueName))
                        {
                            AddLabelExtremeCrackWidthCheck(scale, scene, result, Colors.Black, patternToPresent, crackWidthValueName, dRDDrawingSetup.LabelExtremeTextHeight);
                        }
                    }
                }

                // A scene with empty bounds falls through to the not-calculated scene.
                if (!scene.Bounds.IsEmpty)
                {
                    return scene;
                }
            }
            // Also reached when no case result and no combination result with values exist.
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        #endregion

    }
}
