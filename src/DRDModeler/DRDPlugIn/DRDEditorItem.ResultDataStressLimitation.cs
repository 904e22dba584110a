/*
 * Builds the stress-limitation result shown at a picked point of a 2D member. The result is either
 * one tooltip value or a chart series over load increments. The single method branches on the
 * active item table type: concrete, reinforcement or tendon. Each branch takes the calculation
 * case and model type from the first stress check whose extreme for that material is set. It then
 * fetches the SLS result, sets its active model, finds the element under the point, reads the raw
 * results the check needs, and pairs each evaluated value with its increment's subcase and
 * coefficient.
 */
using DRDModeler.Controls;
using DRDModeler.SolutionSetting;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.ModelPresentation;
using SyneLin.DRDesignPresenter.Template;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.Settings;
using SyneLin.Settings.TemplateVariable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter.Controls;
using SyneLin.DRDesignPresenter.ModelPresentation.SceneObject;
using SyneLin.DRDesignPresenter.Graph;
using AnalysisModel;
using DRDModeler.SLSDesign;
using SyneLin.DRDesignCalculator.Check;
using CI.Common.UnitConverters;
using SyneLin.DRDesign.ClearScript;
using SyneLin.DRDesignPresenter.ModelPresentation.Scene2DResultExtension;
using SyneLin.DRDesignPresenter.ModelPresentation.Scene2DPresentationType;
using MemberPart2D = SyneLin.DRDesignPresenter.ModelPresentation.SceneObject.MemberPart2D;
using IReinforcement2D = SyneLin.DRDesign.IReinforcement2D;

namespace DRDModeler.DRDPlugIn
{
    #region IMPLEMENTATION

    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, IScriptExecutionContext
    { 
        #region Private methods

		/// <summary>
		/// Returns a ResultTooltipData when tooltip is true, otherwise a ResultChartData with one
		/// entry per increment. It returns null when no matching case, SLS result, element, check
		/// or increment data is found, or when the table type is none of the three handled here. x
		/// and y are model coordinates and are copied to X and Z of the returned data.
		/// </summary>
		private ResultBaseData GetResultDataStresLimitation(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // Stays null until the StressLimitationResultType switch picks a converter. A setting
            // not named in that switch leaves it null in the returned data.
            System.Windows.Data.IValueConverter converter = null;

            if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Concrete)
            {
                // -1 is the "no case" sentinel; only ids above zero are looked up below.
                int calcCaseId = -1;

                // If checkResultsData is null, the null-conditional chain yields null, calcCaseId
                // stays -1, and the method returns null. The first stress entry with a concrete
                // extreme wins, in the dictionary's enumeration order.
                StressCheckResData concreteStressData = checkResultsData?.Stress.Values.FirstOrDefault(it => it.Concrete?.Extreme != null);
                string modelType = concreteStressData?.Concrete?.Extreme != null ? concreteStressData.Concrete.Extreme.ModelType : null;
                calcCaseId = concreteStressData?.Concrete?.Extreme != null ? concreteStressData.Concrete.Extreme.CalcCaseId : -1;

                DRDResultSLS resultData = null;

                // An id of 0 or less skips the lookup, so resultData stays null and the next check
                // returns null.
                if (calcCaseId > 0)
                {
                    var calcase = ((IDRModel)model2D).Cases.FirstOrDefault(it => it.Id == calcCaseId);
                    // The as cast makes any result that is not a DRDResultSLS count as missing.
                    resultData = ModelProvider.ResultProvider.GetResult(calcase) as DRDResultSLS;
                }

                if (resultData == null || !resultData.HasResult)
                    return null;

                // An empty or null model type leaves the result object's current active model
                // unchanged.
                if (!string.IsNullOrEmpty(modelType))
                {
                    // This runs before the element lookup and the result reads below, so those
                    // calls work on the model chosen here.
                    resultData.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
                }

                // A tooltip reads only the increment currently selected in the drawing setup. The
                // chart passes -1 and then walks whatever increments GetResult2D returns for it.
                int actualIncrementIndex = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) : -1;

                // A point that hits no concrete element skips the rest of the branch and ends at
                // the final return null.
                var concreteElement = resultData.ResultMap.GetConcreteElement(x, y);
                if (concreteElement != null)
                {
                    // Results are later matched to this node by comparing each ResultNode's ID,
                    // cast to int, with this value.
                    int idNode = resultData.ResultMap.GetNearestNode(concreteElement, x, y);

                    var unit = String.Empty;

                    // the following code gets all the check variables which the projects is to calculate
                    var checkValue2D = GetCheckValue2D(CheckSLSType.CheckStress, CheckMaterialType.Concrete, resultData.CalcCase.PredefinedCheckCombination);

                    // here are obtained all the result readers needed to compute projects checks
                    var readers = checkValue2D.GetValueReaders();

                    // Each entry is a result type plus the (name, int) pairs of the readers that
                    // need it. Only the result type drives the fetch loop below.
                    var resultReaders = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();

                    // here are the result readers split by its type
                    foreach (var it in readers.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                    {
                        var args = new List<Tuple<string, int>>();
                        foreach (var v in it)
                        {
                            args.Add(Tuple.Create(v.Key, v.Value.Item2));
                        }
                        var arr = Tuple.Create(it.Key, (IList<Tuple<string, int>>)args);

                        resultReaders.Add(arr);
                    }


                    // here its the extraction of the actual result values
                    var results = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();

                    // One GetResult2D call is made per distinct result type. A null reply is
                    // skipped, and that type then has no key in results.
                    foreach (var it in resultReaders)
                    {
                        var z = resultData.GetResult2D(it.Item1, concreteElement.ID, actualIncrementIndex);

                        if (z != null)
                        {
                            if (!results.TryGetValue(it.Item1, out List<ResultElement2D> resultLst))
                            {
                                resultLst = new List<ResultElement2D>();
                                results.Add(it.Item1, resultLst);
                            }

                            // Lists from repeated calls for the same type would be appended. In
                            // practice each type appears once, because the readers were grouped by
                            // type above.
                            resultLst.AddRange(z);
                        }
                    }


                    // Parsing of the data into the Dictionary where key is Increment number
                    var increments = new Dictionary<int, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode>>();

                    // Pivots the data from result type → element results into increment → result
                    // type → node. Each increment then holds every quantity the check needs at the
                    // picked node.
                    foreach (var resType in results.Keys)
                    {
                        for (int i = 0; i < results[resType].Count; i++)
                        {
                            var result = results[resType][i].ResultNodes.FirstOrDefault(it => (int)it.ID == idNode);
                            // Increments whose element result lacks the picked node are left out,
                            // so an increment can hold fewer types than were requested.
                            if (result != null)
                            {
                                if (!increments.TryGetValue(results[resType][i].Increment, out IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> dictResult))
                                {
                                    dictResult = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                                    increments.Add(results[resType][i].Increment, dictResult);
                                }

                                // Dictionary.Add throws on a duplicate key. Each result type may
                                // therefore supply at most one ResultElement2D per increment.
                                dictResult.Add(resType, result);
                            }
                        }                        
                    }

                    // If no increment matched the node, the branch falls through to the final
                    // return null.
                    if (increments.Count > 0)
                    {
                        // Finds the structural element whose first FEM element shares the concrete
                        // element's host plane. Its key is used as the member part id. First
                        // throws if no entry or no part matches, so the analysis map and the
                        // member's parts must agree.
                        var part1 = resultData.AnalysisModel.MapStructuralElem2D.First(it => ((IFemElement2D)it.Value.First()).HostPlane == concreteElement.HostPlane);
                        var memberPart = model2D.Member.Parts.OfType<SyneLin.DRDesign.MemberPart2D>().First(it => it.Id == part1.Key);

                        // CheckValue shows the stress-to-limit ratio, and Sigma shows the stress
                        // itself. Unchecked returns null before any value is computed.
                        switch (dRDDrawingSetup.StressLimitationResultType)
                        {
                            case StressLimitationResultType.CheckValue:
                                converter = new CheckValueConverter();
                                unit = "σ2 / σlim";
                                break;
                            case StressLimitationResultType.Sigma:
                                converter = new StressConverter();
                                unit = "σ2";
                                break;
                            case StressLimitationResultType.Unchecked:
                                return null;
                        }

                        // Read once before both paths. Only Sigma mode uses it, to choose which
                        // stored stress to show.
                        var stressLimitationSettings = CheckDispatcher.GetStressLimitationSettings(DataWs);

                        if (tooltip)
                        {
                            // The tooltip request passed a single increment index, and the first
                            // increment entry supplies the value.
                            var r = increments.First();
                            // GetValue is always called first. In Sigma mode its returned ratio is
                            // then replaced by the named entry from checkValue2D.Values.
                            double value = checkValue2D.GetValue(r.Value, memberPart, model2D, resultData.CalcCase);
                            if (dRDDrawingSetup.StressLimitationResultType == StressLimitationResultType.Sigma) {
                                // NeglectConcretePeakCheck chooses between the "sigma2limit" and
                                // "sigma2" entries. If the chosen key is absent, TryGetValue fails
                                // and the value falls back to 0.
                                if (!checkValue2D.Values.TryGetValue(stressLimitationSettings.NeglectConcretePeakCheck ? "sigma2limit" : "sigma2", out value))
                                {
                                    value = 0;
                                }
                            }

                            var resultTooltipData = new ResultTooltipData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                            };

                            var coefIncrements = resultData.IncrementCoefficients;
                            // The coefficient comes from the first result list's first element,
                            // not from the increment used for the value above. The two agree when
                            // only one increment was requested.
                            var res = results.First();

                            // The increment number is a zero-based position in
                            // IncrementCoefficients. For example, increment 3 takes the fourth
                            // entry, and a number past the end makes ElementAt throw.
                            var val = coefIncrements.ElementAt(res.Value[0].Increment);
                            resultTooltipData.Value = new ChartDataValue
                            {
                                SubCaseType = val.SubCase,
                                Coefficient = (double)val.Coefficient,
                                Value = value
                            };

                            return resultTooltipData;
                        }
                        {
                            // Reached only when tooltip is false, because the tooltip path always
                            // returns. The bare block just scopes the chart variables.
                            var resultChartData = new ResultChartData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                                Values = new List<ChartDataValue>(),
                                SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType))
                            };

                            // Sorting by increment number keeps chart points in load order.
                            // Increments 2, 0, 1 are plotted as 0, 1, 2.
                            foreach (var increment in increments.OrderBy(it => it.Key))
                            {
                                double value = checkValue2D.GetValue(increment.Value, memberPart, model2D, resultData.CalcCase);
                                // The Sigma replacement is the same as in the tooltip path,
                                // applied per increment after that increment's GetValue call.
                                if (dRDDrawingSetup.StressLimitationResultType == StressLimitationResultType.Sigma) {
                                    if (!checkValue2D.Values.TryGetValue(stressLimitationSettings.NeglectConcretePeakCheck ? "sigma2limit" : "sigma2", out value))
                                    {
                                        value = 0;
                                    }
                                }

                                // Each chart point takes its subcase and coefficient from the same
                                // position rule as the tooltip: increment number equals index in
                                // IncrementCoefficients.
                                var coefIncrement = resultData.IncrementCoefficients.ElementAt(increment.Key);

                                var chartDataValue = new ChartDataValue
                                {
                                    SubCaseType = coefIncrement.SubCase,
                                    Coefficient = (double)coefIncrement.Coefficient,
                                    Value = value
                                };

                                resultChartData.Values.Add(chartDataValue);
                            }

                            return resultChartData;
                        }
                    }
                }
            }

            else if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Reinforcement)
            {
                int calcCaseId = -1;

                // Same case selection as the concrete path, but keyed on the reinforcement
                // extreme.
                StressCheckResData reinforcementStressData = checkResultsData?.Stress.Values.FirstOrDefault(it => it.Reinforcement?.Extreme != null);
                string modelType = reinforcementStressData?.Reinforcement?.Extreme != null ? reinforcementStressData.Reinforcement.Extreme.ModelType : null;
                calcCaseId = reinforcementStressData?.Reinforcement?.Extreme != null ? reinforcementStressData.Reinforcement.Extreme.CalcCaseId : -1;

                DRDResultSLS resultData = null;

                if (calcCaseId > 0)
                {
                    var calcase = ((IDRModel)model2D).Cases.FirstOrDefault(it => it.Id == calcCaseId);
                    resultData = ModelProvider.ResultProvider.GetResult(calcase) as DRDResultSLS;
                }

                if (resultData == null || !resultData.HasResult)
                    return null;

                if (!string.IsNullOrEmpty(modelType))
                {
                    resultData.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
                }

                // As in the concrete path, -1 is passed for the chart and the selected increment
                // for a tooltip.
                int actualIncrementIndex = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) : -1;

                // Looks up a 1D reinforcement element at the point. If none is found, the method
                // ends at the final return null.
                var reinforcementElement = resultData.ResultMap.GetReinforcementElement(x, y);
                if (reinforcementElement != null)
                {
                    // No configured reinforcement stress check ends the branch with no result.
                    var checkStress = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement);

                    if (checkStress != null)
                    {
                        var unit = String.Empty;

                        // The check value is built from the check's name and the setup coefficient
                        // found through its reference.
                        var checkValue1D =
                            new StressLimitationCheckValue1D(checkStress.CheckName, SetupCoefficient.GetValue(DRDesignSetup, checkStress.CheckReference));

                        // here are obtained all the result readers needed to compute projects checks
                        var readers = checkValue1D.GetValueReaders();

                        var resultReaders = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();

                        // here are the result readers split by its type
                        foreach (var it in readers.GroupBy(it => it.Value.Item1))
                        {
                            var args = new List<Tuple<string, int>>();
                            foreach (var v in it)
                            {
                                args.Add(Tuple.Create(v.Key, v.Value.Item2));
                            }
                            var arr = Tuple.Create(it.Key, (IList<Tuple<string, int>>)args);

                            resultReaders.Add(arr);
                        }

                        // Finds the structural element whose first analysis element has the picked
                        // element's ID, and uses its key as the reinforcement id. First throws if
                        // either lookup finds nothing.
                        var reinf1 = resultData.AnalysisModel.MapStructuralElem1D.First(it => it.Value.First().ID == reinforcementElement.ID);
                        var reinf2 = model2D.Member.AllReinforcements.First(it => it.Id == reinf1.Key);

                        // here its the extraction of the actual result values
                        var results = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D,ResultElement1D>>>();
                        // Set when at least one ResultElement1D is read. A non-null reply with no
                        // such items still adds an empty list for its type.
                        bool lengthIsGreateThanZero = false;

                        foreach (var it in resultReaders)
                        {
                            var partialResult = resultData.GetResult1D(it.Item1, reinforcementElement.ID, actualIncrementIndex);
                            if (partialResult != null)
                            {
                                if (!results.TryGetValue(it.Item1, out List<Tuple<IBaseBar2D, ResultElement1D>> resultLst))
                                {
                                    resultLst = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                                    results.Add(it.Item1, resultLst);
                                }

                                foreach (var resultItem in partialResult.OfType<ResultElement1D>())
                                {
                                    lengthIsGreateThanZero = true;
                                    // Each result is tagged with the reinforcement bar, which
                                    // TheValuesInElement receives alongside it.
                                    resultLst.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(reinf2, resultItem));
                                }                                
                            }
                        }

                        // With no 1D results for any type, there is nothing to evaluate, so no
                        // data is returned.
                        if (!lengthIsGreateThanZero)
                        {
                            return null;
                        }

                        // Stays null in CheckValue mode. In Sigma mode it names the stored stress
                        // to return in place of the ratio.
                        string sigmaName = null;
                        // No Unchecked case exists here. Any setting other than the two shown
                        // leaves converter null, unit empty and sigmaName null, and values are
                        // still computed.
                        switch (dRDDrawingSetup.StressLimitationResultType)
                        {
                            case StressLimitationResultType.CheckValue:
                                converter = new CheckValueConverter();
                                unit = "σs / σlim";
                                break;
                            case StressLimitationResultType.Sigma:
                                sigmaName = "sigmas";
                                converter = new StressConverter();
                                unit = "σs";
                                break;
                        }

                        // Evaluates the check over the collected results. The first position's
                        // first value of each returned item is taken below as that increment's
                        // number.
                        var values = CheckValue1DTools.TheValuesInElement(results, checkValue1D, sigmaName, resultData, resultData.CalcCase);

                        if (tooltip)
                        {
                            // The tooltip takes the first returned item. With a single requested
                            // increment, this is the selected one.
                            double value = values.First().Item2.ResultPosition[0].GetValue(0);
                            var resultTooltipData = new ResultTooltipData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                            };
                            
                            // The coefficient lookup uses the same increment-as-position rule as
                            // the concrete path.
                            var val = resultData.IncrementCoefficients.ElementAt(values.First().Item2.Increment);
                            resultTooltipData.Value = new ChartDataValue
                            {
                                SubCaseType = val.SubCase,
                                Coefficient = (double)val.Coefficient,
                                Value = value
                            };

                            return resultTooltipData;
                        }
                        {
                            var resultChartData = new ResultChartData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                                Values = new List<ChartDataValue>(),
                                SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType))
                            };

                            // Items are ordered by increment so that chart points follow the load
                            // sequence.
                            foreach (var increment in values.OrderBy(it => it.Item2.Increment))
                            {
                                double value = increment.Item2.ResultPosition[0].GetValue(0);

                                // An increment number beyond the length of IncrementCoefficients
                                // makes ElementAt throw.
                                var coefIncrement = resultData.IncrementCoefficients.ElementAt(increment.Item2.Increment);

                                var chartDataValue = new ChartDataValue
                                {
                                    SubCaseType = coefIncrement.SubCase,
                                    Coefficient = (double)coefIncrement.Coefficient,
                                    Value = value
                                };

                                resultChartData.Values.Add(chartDataValue);
                            }

                            return resultChartData;
                        }
                    }
                }
            }

			else if (dRDDrawingSetup.ActualItemTableType == ItemTableType.Tendon)
            {
                int calcCaseId = -1;

                // Same case selection again, keyed on the tendon extreme.
                StressCheckResData tendonStressData = checkResultsData?.Stress.Values.FirstOrDefault(it => it.Tendon?.Extreme != null);
                string modelType = tendonStressData?.Tendon?.Extreme != null ? tendonStressData.Tendon.Extreme.ModelType : null;
                calcCaseId = tendonStressData?.Tendon?.Extreme != null ? tendonStressData.Tendon.Extreme.CalcCaseId : -1;

                DRDResultSLS resultData = null;

                if (calcCaseId > 0)
                {
                    var calcase = ((IDRModel)model2D).Cases.FirstOrDefault(it => it.Id == calcCaseId);
                    resultData = ModelProvider.ResultProvider.GetResult(calcase) as DRDResultSLS;
                }

                if (resultData == null || !resultData.HasResult)
                    return null;

                if (!string.IsNullOrEmpty(modelType))
                {
                    resultData.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
                }

                // The increment choice mirrors the other two paths: the selected index for a
                // tooltip, -1 for the chart.
                int actualIncrementIndex = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) : -1;

                // Tendon elements are looked up separately from reinforcement elements at the same
                // point.
                var tendonElement = resultData.ResultMap.GetTendonElement(x, y);
                if (tendonElement != null)
                {
                    // Uses the tendon stress check. If none is configured, the branch ends without
                    // data.
                    var checkStress = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Tendons);

                    if (checkStress != null)
                    {
                        var unit = String.Empty;

                        var checkValue1D =
                            new StressLimitationCheckValue1D(checkStress.CheckName, SetupCoefficient.GetValue(DRDesignSetup, checkStress.CheckReference));

                        // here are obtained all the result readers needed to compute projects checks
                        var readers = checkValue1D.GetValueReaders();

                        var resultReaders = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();

                        // here are the result readers split by its type
                        foreach (var it in readers.GroupBy(it => it.Value.Item1))
                        {
                            var args = new List<Tuple<string, int>>();
                            foreach (var v in it)
                            {
                                args.Add(Tuple.Create(v.Key, v.Value.Item2));
                            }
                            var arr = Tuple.Create(it.Key, (IList<Tuple<string, int>>)args);

                            resultReaders.Add(arr);
                        }

                        // The tendon id comes from the analysis map entry whose first element
                        // matches the picked element. It must exist in AllTendons, or First
                        // throws.
                        var reinf1 = resultData.AnalysisModel.MapStructuralElem1D.First(it => it.Value.First().ID == tendonElement.ID);
                        var reinf2 = model2D.Member.AllTendons.First(it => it.Id == reinf1.Key);

                        // here its the extraction of the actual result values
                        var results = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D,ResultElement1D>>>();
                        // Guards against evaluating a check with no 1D results at all.
                        bool lengthIsGreateThanZero = false;

                        foreach (var it in resultReaders)
                        {
                            var partialResult = resultData.GetResult1D(it.Item1, tendonElement.ID, actualIncrementIndex);
                            if (partialResult != null)
                            {
                                if (!results.TryGetValue(it.Item1, out List<Tuple<IBaseBar2D, ResultElement1D>> resultLst))
                                {
                                    resultLst = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                                    results.Add(it.Item1, resultLst);
                                }

                                foreach (var resultItem in partialResult.OfType<ResultElement1D>())
                                {
                                    lengthIsGreateThanZero = true;
                                    resultLst.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(reinf2, resultItem));
                                }                                
                            }
                        }

                        if (!lengthIsGreateThanZero)
                        {
                            return null;
                        }

                        // In Sigma mode the same "sigmas" name as the reinforcement path is
                        // passed, while the label reads σp.
                        string sigmaName = null;
                        switch (dRDDrawingSetup.StressLimitationResultType)
                        {
                            case StressLimitationResultType.CheckValue:
                                converter = new CheckValueConverter();
                                unit = "σp / σlim";
                                break;
                            case StressLimitationResultType.Sigma:
                                sigmaName = "sigmas";
                                converter = new StressConverter();
                                unit = "σp";
                                break;
                        }

                        // Produces one item per increment result. Each item's first position value
                        // is what is shown.
                        var values = CheckValue1DTools.TheValuesInElement(results, checkValue1D, sigmaName, resultData, resultData.CalcCase);

                        if (tooltip)
                        {
                            // The first item gives the tooltip value, and its increment gives the
                            // coefficient.
                            double value = values.First().Item2.ResultPosition[0].GetValue(0);
                            var resultTooltipData = new ResultTooltipData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                            };
                            
                            var val = resultData.IncrementCoefficients.ElementAt(values.First().Item2.Increment);
                            resultTooltipData.Value = new ChartDataValue
                            {
                                SubCaseType = val.SubCase,
                                Coefficient = (double)val.Coefficient,
                                Value = value
                            };

                            return resultTooltipData;
                        }
                        {
                            var resultChartData = new ResultChartData(myWsData.HeaderData.DesignCode)
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = unit,
                                Values = new List<ChartDataValue>(),
                                SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(resultData, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType))
                            };

                            // Increments are plotted in ascending order regardless of the order in
                            // which TheValuesInElement returned them.
                            foreach (var increment in values.OrderBy(it => it.Item2.Increment))
                            {
                                double value = increment.Item2.ResultPosition[0].GetValue(0);

                                var coefIncrement = resultData.IncrementCoefficients.ElementAt(increment.Item2.Increment);

                                var chartDataValue = new ChartDataValue
                                {
                                    SubCaseType = coefIncrement.SubCase,
                                    Coefficient = (double)coefIncrement.Coefficient,
                                    Value = value
                                };

                                resultChartData.Values.Add(chartDataValue);
                            }

                            return resultChartData;
                        }
                    }
                }
            }


            // Shared exit for every branch that found no element, no check, no increment data or
            // an unhandled table type.
            return null;
        }

		#endregion
    }

    #endregion
}
