/*
 * Builds the result scenes for the auxiliary reinforcement views (tension stiffening and crack
 * width), and routes chart and tooltip requests at a point to a handler for each check table.
 * GetResultSceneAuxiliaryReinfModelType picks a combination type and an advanced parameter from
 * the drawing setup and fetches the extreme result through GetDRDResultForDrawing. It then asks
 * the scene repository for a scene, passing CreateScenesAuxiliaryReinfModelType as the builder,
 * and overlays reinforcement and member labels on the returned scene. GetResultChartData and
 * GetResultTooltip share one dispatch and differ only in the flag passed to each handler and the
 * type they cast to.
 */
using SyneLin.DataModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using CI.CrossSection.CrossSectionPart;
using SyneLin.DRDExtendedInterfaceModel;
using SyneLin.WsBasicTypes;
using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Serialization;
using System.Linq;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignBuilder.Input;
using SyneLin.DRDesignBuilder.Section;
using System.Windows.Media;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using System.Windows;
using CI.SceneDrw2D;
using SyneLin.DRDesignPresenter;
using SyneLin.WsLibCssService;
using SyneLin.Common.Logging;
using SyneLin.WsLib;
using PrideZa.Translation;
using CI.Geometry2D;
using Newtonsoft.Json;
using PrideZa.BasicSerialization;
using SyneLin.DRDesign.Assign;
using SyneLin.DRDesign.Graph;
using SyneLin.DRDesignPresenter.Graph;
using SyneLin.DRDesignCalculator.Check;
using DRDModeler.Data;
using CI.Common.UnitConverters;
using DRDModeler.DRDPlugIn;
using SyneLin.DRDesignPresenter.Result;
using SyneLin.DRDesign.Result;
using DRDModeler.Properties;
using CI.Material;
using SyneLin.WsBase;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
    {
        /// <summary>
        /// Returns the "not calculated" scene when no result with data exists, and an empty Scene2D
        /// when the repository gives no scene; sceneLegend stays null unless the repository call
        /// sets it.
        /// </summary>
        private Scene2D GetResultSceneAuxiliaryReinfModelType(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            // Only the crack width model uses CriticalCrackW with "CrackWidthCombi"; every other
            // model type, tension stiffening included, uses Check with the tension stiffening
            // parameter.
            CombinationType combiType = (dRDDrawingSetup.ReinforcementModelType == ReinforcementModelType.CrackWidth) ? CombinationType.CriticalCrackW : CombinationType.Check;
            string advancedParam = (dRDDrawingSetup.ReinforcementModelType == ReinforcementModelType.CrackWidth) ? "CrackWidthCombi" : "AuxiliaryCombiTensionStiffeningModel";

            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, combiType, advancedParam);
            if (result != null && result.HasResult)
            {
                var scene = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, result, CreateScenesAuxiliaryReinfModelType, out sceneLegend);
                if (scene == null)
                    return new Scene2D();

                if (dRDDrawingSetup.DrawReinfocement)
                {
                    // CreateModel2DPresenterSetup turns off the grid, loads, solver data and cut
                    // line, so the reinforcement overlay is drawn without them.
                    var presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);

                    //show all bars in a crack for auxil.model
                    presenterSetup.DrawReinforcement = true;
                    // The result diameter is switched on here only, so the bar drawing differs
                    // from the default presenter setup.
                    presenterSetup.ReinforcementResultDiameter = true;

                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, presenterSetup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);

                return scene;
            }

            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Returns false only when PrepareSceneReinforcement yields no scenes. Otherwise it stores
        /// the scenes and returns true, even when the switch draws nothing and sceneReinf is still
        /// null.
        /// </summary>
        private bool CreateScenesAuxiliaryReinfModelType(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            Scene2D sceneLegend =null;
            Scene2D sceneReinf = null;
            Matrix resolutionOfYAxis = new Matrix() { };
            // Scales only the vertical axis; with ExceededScaleZ of 5 a value plotted at y = 2 is
            // drawn at y = 10, and x is unchanged.
            resolutionOfYAxis.Scale(1d, dRDDrawingSetup.ExceededScaleZ);

            // SLS results resolve the increment through CheckDispatcher for the extreme SLS model
            // of the crack width table; other results take it from the setup. This index is used
            // only by the crack width drawing below.
            int actualIncrementIndex = (result is DRDResultSLS) ? CheckDispatcher.GetActualIncrementIndex(result, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType, SLSModelType.Extreme, CheckTypeTable.CrackWidth) : GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);
            bool selectLabelExtremeForward = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;

            IDictionary<Scene2D, ReinforcementScene> scenesResultReinforce = PrepareSceneReinforcement(result, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType, false, false, false, selectLabelExtremeForward, false, out sceneLegend);
            if (scenesResultReinforce.Count == 0)
                return false;

            double resValueScale = dRDDrawingSetup.ReinforcementResultScale;
            switch (dRDDrawingSetup.ReinforcementModelType)
            {
                // Draws tensile stress against tensile strain as the maximum value in each part;
                // the last argument is true when results are not drawn on segment parts.
                case ReinforcementModelType.TensionStiffening:
                    //show result of tensile stresses in stress-strain diagram
                    DRResult1DPresenter.DrawDataReinforcementValue(scenesResultReinforce, TypeDataValueReinforcement.TensileStressVsTensileStrains , model2D, result, resValueScale, resolutionOfYAxis, TypePresentationReinforcement.MaxValueInPart, true, !dRDDrawingSetup.DrawResultOnSegmentPart, out sceneReinf);
                    break;

                case ReinforcementModelType.CrackWidth:
                    // The crack drawing needs the SLS crack width check, an extreme crack result
                    // and an SLS result; if any is missing, sceneReinf stays null and is still
                    // stored below.
                    DRDModeler.Data.OneCheck check = GetSLSResultCheck(DRDModeler.Data.CheckSLSType.CrackWidth, DRDModeler.Data.CheckMaterialType.NotDefined, 0);
                    if (check != null)
                    {
                        CheckCrackWidthSetting s = null;
                        s = CheckDispatcher.GetCrackWidthSettings(myWsData);

                        string minOrMax = string.Empty;
                        // An index of -1 is passed with the chosen crack width result type;
                        // minOrMax is filled but not read afterwards.
                        CrackWidthCheckResData resCrackExtremene = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out minOrMax);
                        if (resCrackExtremene != null && result is DRDResultSLS)
                        {
                            //this is extreme for M - A - K Model
                            (result as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(resCrackExtremene.ModelType));

                            //add show of crack opening
                            string signature = "crack model";
                            // The two limits come from the crack width settings read out of
                            // myWsData just above.
                            CheckValue1D2 checkValue1D2 = new CrackCheckValue1D(check.CheckName, (result as DRDResultSLS).ActiveModel.Model, s.GetWstLimit(), s.GetWltLimit()); //min W
                            DRCheck1DPresenter.DrawCrackValue(scenesResultReinforce, checkValue1D2, "crackmodel", new CheckValueConverter(), model2D, result, resValueScale, resolutionOfYAxis, actualIncrementIndex, TypePresentationReinforcement.MaxValueInPart, false, true, PaletteType.Result, signature, out sceneReinf, false);
                        }
                    }
                    break;
            }

            // Both branches store their scenes under the StressLimitation key together with the
            // drawing setup.
            ResultSceneRepository.AddResultScene(CheckTypeTable.StressLimitation, dRDDrawingSetup, scenesResultReinforce, sceneReinf);

            return true;
        }

        /// <summary>
        /// new Rect() is a zero-size rect at the origin, not Rect.Empty, so the union always
        /// contains (0,0). Parts spanning x 2..5 give a rect from 0 to 5; parts without geometry
        /// are skipped, and a list with none gives the zero rect.
        /// </summary>
        private Rect GetpartsRect(IList<MemberPart2D> parts)
        {
            Rect rectMinMax = new Rect();
            foreach (MemberPart2D p in parts)
            {
                if (p.Geometry != null)
                    rectMinMax.Union(p.Geometry.Outline.Bounds);
            }
            return rectMinMax;
        }

        /// <summary>
        /// Keeps only calc cases whose load group number is among the cases available for the
        /// selected table. An empty advancedParam is passed as null instead of a StringParam.
        /// </summary>
        IDRDResultNonLinear GetDRDResultForDrawing(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, CombinationType combiType, string advancedParam = null)
        {
            IDictionary<int, IDRCalcCase> calcCases = GetCalcCases(dRDDrawingSetup);

            // When either collection is null no filtering happens and all calc cases go on
            // unchanged.
            var availableCalcCases = GetAvailableCalcCase(dRDDrawingSetup.SelectedTable, string.IsNullOrEmpty(advancedParam) ? null : new StringParam { Value = advancedParam });
            // filter calc cases for drawing values to available checks
            if (availableCalcCases != null && calcCases != null)
            {
                // Copies the cases and rebuilds the dictionary, so the filter reads the copy while
                // the new dictionary is filled.
                var filteredCalcCases = new Dictionary<int, IDRCalcCase>(calcCases);
                calcCases = new Dictionary<int, IDRCalcCase>();
                foreach (var calcCase in filteredCalcCases.Where(elem => availableCalcCases.Contains(elem.Value.LoadGroup.Number)))
                    calcCases.Add(calcCase.Key, calcCase.Value);
            }

            // Returns null when filtering removes every case, so callers show the not-calculated
            // scene instead of throwing.
            if (calcCases == null || calcCases.Count == 0)
                return null;

            return GetDRDResultForDrawing(model2D, calcCases, combiType);
        }

        IDRDResultNonLinear GetDRDResultForDrawing(IDRModel2D model2D, IDictionary<int, IDRCalcCase> calcCases, CombinationType combiType)
        {
            // The factory casts each model provider with "as", so a provider that does not
            // implement ICalculationModelProvider2 reaches the dispatcher as null.
            CheckDispatcher check = new CheckDispatcher((m) =>
            {
                var modelProvider = CalcController.GetModelProvider(m, false);
                return (modelProvider as ICalculationModelProvider2);
            }, DataWs, DRDesignSetup);

            // Check results must be set for these calc cases before an extreme result can be asked
            // for.
            if (!check.SetCheckResults(calcCases))
                return null;

            // Relies on the numeric order of CombinationType: values from Check to CriticalCrackW
            // inclusive are accepted, and any other value throws NotFiniteNumberException.
            if (combiType >= CombinationType.Check && combiType <= CombinationType.CriticalCrackW)
            {
                IDRDResultNonLinear result = check.GetExtremeDRDResultForCalcCases(calcCases, combiType);
                return result;
            }

            throw new NotFiniteNumberException("GetDRDResultForDrawing");
        }

        /// <summary>
        /// Gets all calculated DRD results 
        /// </summary>
        /// <returns></returns>
        IList<IDRDResultNonLinear> GetAllDRDResults(IDRModel2D model2D)
        {
            // Returns a new list holding only the provider's results that have data.
            IList<IDRDResultNonLinear> results = CalcController.GetModelProvider(model2D, false).ResultProvider.Results.Where(it => it.HasResult).ToList();
            return results;
        }

        Scene2D NotAvailableResultsScene(IDRModel2D model2D, PaletteSettingData paletteSetting, double exceededScaleZ)
        {
            // Same presenter as NotCalculatedScene, differing only in the message resource.
            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.NotAvailableResults, paletteSetting, exceededScaleZ, true);
        }

        Scene2D NotCalculatedScene(IDRModel2D model2D, PaletteSettingData paletteSetting, double exceededScaleZ)
        {
            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculated, paletteSetting, exceededScaleZ, true);
        }

        /// <summary>
        /// A null setup gives an ExceededScaleZ of 1, so the model is drawn without vertical
        /// exaggeration.
        /// </summary>
        static DRModel2DPresenterSetup CreateModel2DPresenterSetup(IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
        {
            return new DRModel2DPresenterSetup()
            {
                DrawGrid = false,
                DrawInputLoad = false,
                DrawSupports = true,
                DrawSolverData = false,
                DrawReinforcement = true,
                DrawCutLine = false,
                ActualItemId = 0,
                DrawActualItem = false,
                PaletteSetting = paletteSetting,
                DrawLcs = false,
                ExceededScaleZ = dRDDrawingSetup == null ? 1d : dRDDrawingSetup.ExceededScaleZ,
            };
        }

        /// <summary>
        /// Returns null outside the mDRDCheck task, for tables with no handler, and for crack width
        /// items that are neither reinforcement nor tendon. The "as" cast also yields null when a
        /// handler returns something other than ResultChartData.
        /// </summary>
        public ResultChartData GetResultChartData(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y)
        {
            if (dRDDrawingSetup.ActualTaskID != TaskIdent.mDRDCheck)
                return null;

            switch (dRDDrawingSetup.SelectedTable)
            {
                case CheckTypeTable.UlsStrength:
                    return GetResultDataStrength(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                case CheckTypeTable.BondModel:
                    return GetResultDataBondModel(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                case CheckTypeTable.CrackWidth:
                    {
                        // Crack width splits by item table type: reinforcement goes to the crack
                        // handler and tendon to the decompression handler.
                        if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Reinforcement)
                        {
                            return GetResultDataCrack(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                        }
                        else if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Tendon)
                        {
                            return GetResultDataDecompression(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                        }
                        break;
                    }
                case CheckTypeTable.StressLimitation:
                    return GetResultDataStresLimitation(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                case CheckTypeTable.CheckDeflection:
                    return GetResultDataCheckDeflection(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                case CheckTypeTable.Auxiliary:
                    return GetResultDataAuxilary(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetResultChartData but passes true to each handler and casts to
        /// ResultTooltipData, so both paths must change together when a table is added.
        /// </summary>
        public ResultTooltipData GetResultTooltip(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y)
        {
            if (dRDDrawingSetup.ActualTaskID != TaskIdent.mDRDCheck)
                return null;

            switch (dRDDrawingSetup.SelectedTable)
            {
                case CheckTypeTable.UlsStrength:
                    return GetResultDataStrength(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                case CheckTypeTable.BondModel:
                    return GetResultDataBondModel(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                case CheckTypeTable.CrackWidth:
                    {
                        if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Reinforcement)
                        {
                            return GetResultDataCrack(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                        }
                        else if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Tendon)
                        {
                            return GetResultDataDecompression(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                        }
                        break;
                    }
                case CheckTypeTable.StressLimitation:
                    return GetResultDataStresLimitation(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                case CheckTypeTable.CheckDeflection:
                    return GetResultDataCheckDeflection(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                case CheckTypeTable.Auxiliary:
                    return GetResultDataAuxilary(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                default:
                    break;
            }
            return null;
        }

    }
}
