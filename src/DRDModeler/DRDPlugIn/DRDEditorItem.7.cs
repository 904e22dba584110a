/*
 * Builds the data shown when a point in a bond-model result view is probed, either one tooltip
 * value or a chart series over load increments. It only proceeds when the ULS strength check holds
 * a group flagged for the bond anchorage check. It then takes the ULS nonlinear result for drawing
 * and finds the reinforcement element at the point, falling back to a tendon element. The setup's
 * BondModelResultType picks the result series, unit converter, label and a function that turns one
 * result position into a number. That choice is then packed as ResultTooltipData or as
 * ResultChartData, each value tagged with the sub-case and coefficient of its increment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.Service;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.CoordinatesSystem2D;
using SyneLin.DRDesignPresenter.Graph;
using SyneLin.DRDesignPresenter.Utils;
using SyneLin.DRDesignPresenter.Visuals;
using SyneLin.DRDesignPresenter.VisualServices;
using SyneLin.DRDesignPresenter.WindowsUtils;
using SyneLin.DRDesignPresenter.WindowsUtils.Preview;
using SyneLin.WsBasicTypes;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
    {
        /// <summary>
        /// Returns null whenever a step yields nothing: no anchorage check group, no nonlinear
        /// result, no bond element at (x, y), no bond data for it, an unhandled result type, or a
        /// missing tooltip position. With tooltip true it returns one value for the setup's
        /// increment, otherwise every increment of the element.
        /// </summary>
        private SyneLin.DRDesignPresenter.Graph.ResultBaseData GetResultDataBondModel(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // A null checkResultsData makes the whole expression null, and FirstOrDefault gives
            // null when no ULS strength value's Group contains the anchorage constant; either way
            // the `is { }` pattern fails and control drops to the final return null.
            if (checkResultsData?.UlsStrength.Values.FirstOrDefault(p =>
                    p.Group.Contains(PrideZa.DRDModeler.BasicTypes.ConstantsWarningComputation.BondAnchorageCheck)) is { })
            {
                // The `as` cast yields null when the ULS result for drawing is not a
                // DRDResultNonLinear, so the following check covers both a missing result and one
                // of another kind.
                DRDResultNonLinear?
                    model2DResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.ULS, null) as DRDResultNonLinear;
                if (model2DResult is null || !model2DResult.HasResult)
                {
                    return null;
                }
                // Only the tooltip asks the series getters for the setup's increment; the chart
                // passes -1 and marks the setup's increment later through SelectedIndex instead.
                int resultIndex = tooltip ? GetActualIncrementIndexFromSetup(model2DResult, dRDDrawingSetup) : -1;
                IValueConverter resultValueConverter = null;
                ValueFuncPos resultValueFunc = null;
                // Reinforcement takes precedence over a tendon at the same point; isReinforcement
                // records which map matched and later decides whether lookups search
                // AllReinforcements or Tendons.
                ResultElement1DBase? bondElement = model2DResult.ResultMap.GetReinforcementElement(x, y);
                bool isReinforcement = true;
                if (bondElement is null)
                {
                    bondElement = model2DResult.ResultMap.GetTendonElement(x, y);
                    isReinforcement = false;
                }
                if (bondElement is { })
                {
                    // Never changed below, so only the first ResultPosition of each result element
                    // is read, both for the tooltip and for the chart.
                    int positionIndex = 0;
                    // Stays null when the result type matches no case, in which case nothing is
                    // built and the method returns null.
                    IEnumerable<ResultElement1DBase> resultValues = null;
                    string valueName = string.Empty;
                    switch (dRDDrawingSetup.BondModelResultType)
                    {
                        case BondModelResultType.CheckStress:
                        {
                            resultValues = model2DResult.GetBondStresses1D(bondElement.ID, resultIndex);
                            resultValueConverter = new CI.Common.UnitConverters.CheckValueConverter();
                            // First throws if MapStructuralElem1D has no entry for the element ID;
                            // the entry's first structural element supplies ReinforcementID, which
                            // links the 1D element back to its 2D reinforcement or tendon.
                            SyneLin.DRDesign.Reinforcement1D reinfRelStressRatio = model2DResult.AnalysisModel.MapStructuralElem1D.First(p => p.Key == bondElement.ID).Value.First() as SyneLin.DRDesign.Reinforcement1D;                            
                            SyneLin.DRDesignCalculator.Result.DataElement1D bondRelStressRatio = null;
                            if (isReinforcement)
                            {
                                SyneLin.DRDesign.IReinforcement2D reinfRs = model2D.Member.AllReinforcements.First(p => p.ID == reinfRelStressRatio.ReinforcementID);
                                // GetDataBond1D returns bond data for the whole reinforcement, and
                                // FirstOrDefault keeps the entry of this element; a missing entry
                                // ends the method with null.
                                bondRelStressRatio = model2DResult.GetDataBond1D(reinfRs).FirstOrDefault(p => p.ID == bondElement.ID);
                            }
                            else
                            {
                                SyneLin.DRDesign.ITendon2D tendon = model2D.Member.Tendons.First(p => p.ID == reinfRelStressRatio.ReinforcementID);
                                bondRelStressRatio = model2DResult.GetDataBond1D(tendon).FirstOrDefault(p => p.ID == bondElement.ID);
                            }
                            if (bondRelStressRatio == null)
                                return null;
                            SyneLin.DRDesignCalculator.Result.DataBondElement1D bondElementRelStressRatio = bondRelStressRatio as SyneLin.DRDesignCalculator.Result.DataBondElement1D;
                            // Worked value: Fbd 1, Gb 0.5, Rf 0.2, EpsMax 0.3 and cub 1.5 give 1 +
                            // 0.5·0.2·(0.3/1.5) − 0.2 = 0.82. A cub of zero makes the division
                            // follow IEEE rules (infinity or NaN).
                            double cub = ((IDRModel)model2D).AnalysisSetup.AlphaBondStrainLimitCoeff;
                            float val_StressRelStressRatio = (float)(bondElementRelStressRatio.Fbd + bondElementRelStressRatio.Gb * bondElementRelStressRatio.Rf * (bondElementRelStressRatio.EpsMax / cub) - bondElementRelStressRatio.Rf);
                            // The number is computed once before the lambda, so every position and
                            // every increment in the tooltip or chart shows the same value.
                            resultValueFunc = new ValueFuncPos(p => val_StressRelStressRatio);
                            valueName = "τb / fbd";
                            break;
                        }
                        #region BondModelResultType.CheckStrain

                        case BondModelResultType.CheckStrain:
                        {
                            // Reads the strain series but resolves the bond data exactly as the
                            // stress check does, so the same lookups and the same null return
                            // apply.
                            resultValues = model2DResult.GetBondStrains1D(bondElement.ID, resultIndex);
                            resultValueConverter = new CI.Common.UnitConverters.CheckValueConverter();
                            SyneLin.DRDesign.Reinforcement1D reinfRelStressRatio =
                                model2DResult.AnalysisModel.MapStructuralElem1D.First(p => p.Key == bondElement.ID).Value
                                    .First() as SyneLin.DRDesign.Reinforcement1D;
                            SyneLin.DRDesignCalculator.Result.DataElement1D bondRelStressRatio = null;
                            if (isReinforcement)
                            {
                                SyneLin.DRDesign.IReinforcement2D reinfRs =
                                    model2D.Member.AllReinforcements.First(p =>
                                        p.ID == reinfRelStressRatio.ReinforcementID);
                                bondRelStressRatio = model2DResult.GetDataBond1D(reinfRs).FirstOrDefault(p =>
                                    p.ID == bondElement.ID);
                            }
                            else
                            {
                                // This tendon branch searches Tendons, as the stress check branch
                                // above does.
                                SyneLin.DRDesign.ITendon2D ten =
                                    model2D.Member.Tendons.First(p =>
                                        p.ID == reinfRelStressRatio.ReinforcementID);
                                bondRelStressRatio = model2DResult.GetDataBond1D(ten).FirstOrDefault(p =>
                                    p.ID == bondElement.ID);
                            }

                            if (bondRelStressRatio == null)
                            {
                                return null;
                            }

                            SyneLin.DRDesignCalculator.Result.DataBondElement1D bondElementRelStressRatio =
                                bondRelStressRatio as SyneLin.DRDesignCalculator.Result.DataBondElement1D;

                            // The shown value is EpsMax taken as it is and cast to float, again
                            // fixed for every increment because it is captured once.
                            float val_StressRelStressRatio = (float)bondElementRelStressRatio.EpsMax;
                            resultValueFunc = new ValueFuncPos(p => val_StressRelStressRatio);
                            valueName = "δ / δlim";
                            break;
                        }

                        #endregion

                        #region BondModelResultType.BondForce

                        // Each position is cast directly to DataForceBondElement1D, so a position
                        // of another type throws InvalidCastException; the total force Ftot is
                        // shown in force units.
                        case BondModelResultType.BondForce:
                            resultValues = model2DResult.GetInternalForces1D(bondElement.ID, resultIndex);
                            resultValueConverter = new CI.Common.UnitConverters.ForceConverter();
                            resultValueFunc = p => ((SyneLin.DRDesignCalculator.Result.DataForceBondElement1D)p).Ftot;
                            valueName = "Ftot";
                            break;

                        #endregion

                        #region BondModelResultType.CheckBondForce

                        // Builds a lower and upper force limit from the stress limits times the
                        // bar's total area, then narrows them by the bond limits, and plots each
                        // force against the limit on its side.
                        case BondModelResultType.CheckBondForce:
                        {
                            resultValues = model2DResult.GetInternalForces1D(bondElement.ID, resultIndex);
                            SyneLin.DRDesign.Reinforcement1D reinf = model2DResult.AnalysisModel.MapStructuralElem1D.First(p => p.Key == bondElement.ID).Value.First() as SyneLin.DRDesign.Reinforcement1D;
                            double minVal = 0;
                            double maxVal = 0;
                            if (isReinforcement)
                            {
                                SyneLin.DRDesign.IReinforcement2D reinf2D = model2D.Member.AllReinforcements.First(p => p.ID == reinf.ReinforcementID);
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress> stressStrainLimit;
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(reinf2D, model2DResult, out stressStrainLimit);
                                // The dictionary indexer throws KeyNotFoundException when
                                // GetStressStrainLimit produced no entry for this element ID.
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress forceElement = stressStrainLimit[bondElement.ID];
                                IDictionary<int, System.Tuple<double, double>> limit = model2DResult.GetDataBondLimit1DIncludeEndLimit(reinf2D, resultIndex);
                                // Example: MaxStress 500, MinStress −400 and TotalArea 2 give
                                // maxVal 1000 and minVal −800; a bond limit of (−600, 700) then
                                // narrows them to minVal −600 and maxVal 700.
                                maxVal = forceElement.MaxStress * reinf2D.TotalArea;
                                minVal = forceElement.MinStress * reinf2D.TotalArea;
                                Tuple<double, double> temp;
                                // Without a bond limit entry for this element, the
                                // stress-times-area limits stay as computed.
                                if (limit.TryGetValue(bondElement.ID, out temp))
                                {
                                    minVal = Math.Max(minVal, temp.Item1);
                                    maxVal = Math.Min(maxVal, temp.Item2);
                                }
                            }
                            else
                            {
                                // Same limit derivation as the reinforcement branch, but with the
                                // tendon's stress limits, bond limits and TotalArea.
                                SyneLin.DRDesign.ITendon2D tendon = model2D.Member.Tendons.First(p => p.ID == reinf.ReinforcementID);
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress> stressStrainLimit;
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(tendon, model2DResult, out stressStrainLimit);
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress forceElement = stressStrainLimit[bondElement.ID];
                                IDictionary<int, System.Tuple<double, double>> limit = model2DResult.GetDataBondLimit1DIncludeEndLimit(tendon, resultIndex);
                                maxVal = forceElement.MaxStress * tendon.TotalArea;
                                minVal = forceElement.MinStress * tendon.TotalArea;
                                Tuple<double, double> temp;
                                if (limit.TryGetValue(bondElement.ID, out temp))
                                {
                                    minVal = Math.Max(minVal, temp.Item1);
                                    maxVal = Math.Min(maxVal, temp.Item2);
                                }
                            }

                            // The ratio is shown with the check converter, the same one the stress
                            // and strain checks use.
                            resultValueConverter = new CI.Common.UnitConverters.CheckValueConverter();
                            resultValueFunc = p =>
                            {
                                SyneLin.DRDesignCalculator.Result.DataForceBondElement1D res = p as SyneLin.DRDesignCalculator.Result.DataForceBondElement1D;
                                // A negative force is divided by minVal and any other force by
                                // maxVal. Example: maxVal = 700 and minVal =
                                // −600 give 0.5 for Ftot = 350 and 0.5 for Ftot = −300; when a
                                // limit is 0 the division follows IEEE rules.
                                if (res.Ftot < 0)
                                    return res.Ftot / minVal;
                                else
                                    return res.Ftot / maxVal;
                            };
                            valueName = "Ftot / Flim";
                            break;
                        }

                        #endregion

                        #region BondModelResultType.LimitBondForce

                        // Reads the same internal-force series as BondForce and resolves the same
                        // reinforcement or tendon, stress limits and bond limits as
                        // CheckBondForce, so a missing mapping or stress-limit entry throws here
                        // too.
                        case BondModelResultType.LimitBondForce:
                        {
                            resultValues = model2DResult.GetInternalForces1D(bondElement.ID, resultIndex);
                            SyneLin.DRDesign.Reinforcement1D
                                reinf = model2DResult.AnalysisModel.MapStructuralElem1D.First(p =>
                                        p.Key == bondElement.ID).Value
                                    .First() as SyneLin.DRDesign.Reinforcement1D;
                            double minVal = 0;
                            double maxVal = 0;
                            if (isReinforcement)
                            {
                                SyneLin.DRDesign.IReinforcement2D reinf2D = model2D.Member.AllReinforcements.First(p =>
                                    p.ID == reinf.ReinforcementID);
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress>
                                    stressStrainLimit;
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(reinf2D,
                                    model2DResult, out stressStrainLimit);
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress forceElement =
                                    stressStrainLimit[bondElement.ID];
                                IDictionary<int, System.Tuple<double, double>> limit =
                                    model2DResult.GetDataBondLimit1DIncludeEndLimit(reinf2D, resultIndex);
                                maxVal = forceElement.MaxStress * reinf2D.TotalArea;
                                minVal = forceElement.MinStress * reinf2D.TotalArea;
                                Tuple<double, double> temp;
                                if (limit.TryGetValue(bondElement.ID, out temp))
                                {
                                    minVal = Math.Max(minVal, temp.Item1);
                                    maxVal = Math.Min(maxVal, temp.Item2);
                                }
                            }
                            else
                            {
                                SyneLin.DRDesign.ITendon2D tendon = model2D.Member.Tendons.First(p =>
                                    p.ID == reinf.ReinforcementID);
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress>
                                    stressStrainLimit;
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(tendon,
                                    model2DResult, out stressStrainLimit);
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress forceElement =
                                    stressStrainLimit[bondElement.ID];
                                IDictionary<int, System.Tuple<double, double>> limit =
                                    model2DResult.GetDataBondLimit1DIncludeEndLimit(tendon, resultIndex);
                                maxVal = forceElement.MaxStress * tendon.TotalArea;
                                minVal = forceElement.MinStress * tendon.TotalArea;
                                Tuple<double, double> temp;
                                if (limit.TryGetValue(bondElement.ID, out temp))
                                {
                                    minVal = Math.Max(minVal, temp.Item1);
                                    maxVal = Math.Min(maxVal, temp.Item2);
                                }
                            }

                            // The shown number is the Flim stored on each force position, in force
                            // units.
                            resultValueConverter = new CI.Common.UnitConverters.ForceConverter();
                            resultValueFunc = p =>
                            {
                                return ((SyneLin.DRDesignCalculator.Result.DataForceBondElement1D)p).Flim;
                            };
                            valueName = "Flim";
                            break;
                        }

                        #endregion

                        #region BondModelResultType.Stress

                        // Bond stress Tb per position, read from the bond stress series with the
                        // stress converter.
                        case BondModelResultType.Stress:
                            resultValues = model2DResult.GetBondStresses1D(bondElement.ID, resultIndex);
                            resultValueConverter = new CI.Common.UnitConverters.StressConverter();
                            resultValueFunc = p => ((SyneLin.DRDesignCalculator.Result.DataStressBondElement1D)p).Tb;
                            valueName = "τb";
                            break;

                        #endregion

                        #region BondModelResultType.Eps

                        // Bond slip Eps per position, read from the bond strain series with the
                        // slip converter.
                        case BondModelResultType.Eps:
                            resultValues = model2DResult.GetBondStrains1D(bondElement.ID, resultIndex);
                            resultValueConverter = new CI.Common.UnitConverters.ReinforcementSlipConverter();
                            resultValueFunc = p => ((ResultElement1DBondEps)p).Eps;
                            valueName = "δ";
                            break;

                            #endregion
                    }
                    // Null here only when the switch matched no case.
                    if (resultValues != null)
                    {
                        if (tooltip)
                        {
                            // The series was fetched for the setup's increment, so its first
                            // element is taken as the value at that increment.
                            SyneLin.DRDesignCalculator.Result.ResultElement1DBase bond = resultValues.FirstOrDefault();
                            SyneLin.DRDesignCalculator.Result.ResultElement1DPosition resultValue = bond.ResultPosition[positionIndex];
                            // result is not available for some elements and must be checked - result visualisation can throw exception
                            if (resultValue != null)
                            {
                                // The design code from the header data goes to the constructor;
                                // the probe's y coordinate is stored as Z.
                                ResultTooltipData resultData = new ResultTooltipData(myWsData.HeaderData.DesignCode);
                                resultData.X = x;
                                resultData.Z = y;
                                resultData.Converter = resultValueConverter;
                                resultData.ValueName = valueName;
                                // The element's Increment is used as a position in
                                // IncrementCoefficients, so increment 3 reads the fourth
                                // coefficient; ElementAt throws ArgumentOutOfRangeException when
                                // the sequence is shorter.
                                SyneLin.DRDesignCalculator.Result.IncrementCoefficient coef = model2DResult.IncrementCoefficients.ElementAt(bond.Increment);
                                resultData.Value = new ChartDataValue
                                {
                                    SubCaseType = coef.SubCase,
                                    Coefficient = coef.Coefficient,
                                    Value = resultValueFunc(resultValue),
                                };
                                // When the first position is null, the tooltip path falls through
                                // and the method returns null.
                                return resultData;
                            }
                        }
                        else
                        {
                            // Filled with one ChartDataValue per increment that has a first
                            // position.
                            ResultChartData resultData = new ResultChartData(myWsData.HeaderData.DesignCode);
                            resultData.X = x;
                            resultData.Z = y;
                            resultData.Converter = resultValueConverter;
                            resultData.ValueName = valueName;
                            resultData.Values = new List<ChartDataValue>();
                            // Marks which chart value belongs to the increment chosen in the
                            // drawing setup.
                            resultData.SelectedIndex = GetActualIncrementIndexFromSetup(model2DResult, dRDDrawingSetup);
                            // Ordering by Increment puts the chart values in load-step order; the
                            // explicit Func cast fixes the delegate type OrderBy is given.
                            foreach (SyneLin.DRDesignCalculator.Result.ResultElement1DBase bond in resultValues.OrderBy((Func<ResultElement1DBase, int>)(p => p.Increment)))
                            {
                                SyneLin.DRDesignCalculator.Result.ResultElement1DPosition resultValue = bond.ResultPosition[positionIndex];
                                // result is not available for some elements and must be checked - result visualisation can throw exception
                                if (resultValue != null)
                                {
                                    // Same positional lookup as the tooltip: Increment indexes the
                                    // coefficient sequence, giving the sub-case and coefficient
                                    // each value carries.
                                    SyneLin.DRDesignCalculator.Result.IncrementCoefficient coef = model2DResult.IncrementCoefficients.ElementAt(bond.Increment);

                                    ChartDataValue chartValue = new ChartDataValue()
                                    {
                                        SubCaseType = coef.SubCase,
                                        Coefficient = coef.Coefficient,
                                        Value = resultValueFunc(resultValue)
                                    };
                                    // Increments whose first position is null are skipped, so
                                    // Values can hold fewer entries than the series.
                                    resultData.Values.Add(chartValue);
                                }
                            }
                            // Returned even when no value was added, giving a chart with an empty
                            // Values list.
                            return resultData;
                        }
                    }
                }
            }
            // Reached when the anchorage check group is absent, when no reinforcement or tendon
            // lies at the point, or when no case set a series.
            return null;
        }
    }
}
