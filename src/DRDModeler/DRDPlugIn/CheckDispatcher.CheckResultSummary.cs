/*
 * Builds the rows of a check-result summary for a set of calculation cases and adds them to a
 * dictionary the caller supplies, keyed by a running counter. One method covers both a 2D wall
 * model and a 3D solid model in two parallel branches. Each branch picks the extreme result for
 * the SLS characteristic combination and works out two increments: the one on display and the
 * failure increment. It then adds an applied-load row, a concrete row, an optional
 * concrete-in-tension row, a reinforcement row, a tendon row when tendon results exist, and an
 * optional bond-model row. Each row holds a check value at the displayed increment, a value capped
 * at 10 at the failure increment, and flags copied from the chosen calculation case.
 */
using CI;
using CI.Common.UnitConverters;
using CI.DataModel;
using DRDModeler.Properties;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace DRDModeler.DRDPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Appends summary rows to summaryDict. appliedLoad and concreteTension switch their rows
        /// on. summaryInfo picks the shorter resource labels and is passed to
        /// GetSummaryCheckCriticalData. achievementSummary makes the concrete search use major
        /// strain instead of major stress. actualIncrementIndex and arcLengthIncremetType pick the
        /// displayed increment through GetActualIncrementIndex. In each branch the keys start at 1
        /// and rise by one per added row, so summaryDict must not already hold them, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void SetCheckResultSummary(Dictionary<int, SummaryCheckResData> summaryDict, CheckResultsData checkData, IDictionary<int, IDRCalcCase> calcCases,
            int actualIncrementIndex, ArcLengthIncremetType arcLengthIncremetType, bool summaryInfo, bool appliedLoad, bool concreteTension, bool achievementSummary)
        {
            // 2D summary results
            if (ModelProvider.ModelDR is IDRModel2D dr2dModel)
            {
                // Picks one extreme result over calcCases for the SLS characteristic combination,
                // and every row below is built from it. When it is null but the combination is
                // available, the method carries on and produces rows marked not calculated.
                var maxAppLoadCase = GetExtremeDRDResultForCalcCases(calcCases, CombinationType.SLSCharacteristic);
                // With no result and no such combination, nothing is added, and the return ends
                // the whole method, so the 3D branch below is never reached.
                if (maxAppLoadCase == null && !IsAvailableCombination(calcCases, CombinationType.SLSCharacteristic))
                    return;

                // Running key counter. It is pre-incremented for the applied-load row and
                // post-incremented before each later Add, so the keys run 1, 2, 3 in the order the
                // rows are added.
                var id = 0;
                // Turns the requested index and increment type into a position within the result's
                // IncrementCoeffs, which holds the load coefficient reached at each solver
                // increment.
                int actCalcIncrIndex = GetActualIncrementIndex(maxAppLoadCase, actualIncrementIndex, arcLengthIncremetType);
                // Load coefficient at the displayed increment. It is NaN when there is no result
                // or the index is past the end, and that NaN is then passed to every row as its
                // increment.
                var increment = maxAppLoadCase != null && actCalcIncrIndex < maxAppLoadCase.IncrementCoeffs.Count() ? maxAppLoadCase.IncrementCoeffs.ElementAt(actCalcIncrIndex) : double.NaN;

                // Item name and check point of the critical spot at the displayed increment; only
                // the applied-load row reads them.
                SummaryCheckResData criticalData = GetSummaryCheckCriticalData(maxAppLoadCase, actCalcIncrIndex, summaryInfo);

                // failure increment
                var incrementMax = GetActualIncrementIndex(maxAppLoadCase, -1, ArcLengthIncremetType.Failure);                
                // Coefficient at the failure increment, found by asking GetActualIncrementIndex
                // for index -1 of the Failure type; it is NaN with no result or an index past the
                // end. The last-increment values of the element rows are read at this same index.
                var incrementLastIncrement = maxAppLoadCase != null && incrementMax < maxAppLoadCase.IncrementCoeffs.Count() ? maxAppLoadCase.IncrementCoeffs.ElementAt(incrementMax) : double.NaN;
                // True when the failure-increment coefficient is below 1 according to IsLesser
                // with the notAppliedIncrementCheck tolerance, meaning the full load was not
                // reached; NaN gives false. Every row below copies this flag.
                var notAppliedAllLoadLastIncrement = !double.IsNaN(incrementLastIncrement) && incrementLastIncrement.IsLesser(1, notAppliedIncrementCheck);

                // applied load summary
                if (appliedLoad)
                {
                    // The row is created with the header's design code and the applied-load label,
                    // and it is filled in whether or not a result exists.
                    SummaryCheckResData appliedLoadRes = new(drdesignWsData.HeaderData.DesignCode) { Name = Resources.AppLoad };
                    if (maxAppLoadCase != null)
                    {
                        // Sub case type at the displayed increment; for ULS cases it also decides
                        // which letter prefixes go in front of the message below.
                        appliedLoadRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                        appliedLoadRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                        appliedLoadRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();
                        // The check value is the inverse of the load coefficient, measured against
                        // the limit of 1.0. A coefficient of 0.8 gives 1.25 and 1.25 gives 0.8. A
                        // coefficient within 0.001 of zero, or NaN, gives 1000 instead of a
                        // division.
                        appliedLoadRes.CheckValue = increment.IsZero(0.001) || double.IsNaN(increment) ? 1000 : 1 / increment;
                        // Same inversion at the failure increment: 0.5 gives 2.0, and zero or NaN
                        // gives 1000.
                        appliedLoadRes.CheckValueLastIncrement = incrementLastIncrement.IsZero(0.001) || double.IsNaN(incrementLastIncrement) ? 1000 : 1 / incrementLastIncrement;
                        appliedLoadRes.LimitCheckValue = 1.0;
                        appliedLoadRes.IsCalculated = true;
                        appliedLoadRes.CalcCaseId = maxAppLoadCase.CalcCase.Id;
                        appliedLoadRes.CalcCaseName = maxAppLoadCase.CalcCase.Name;
                        appliedLoadRes.Increment = increment;
                        appliedLoadRes.CalcCaseType = maxAppLoadCase.CalcCase.CalcCaseType;
                        appliedLoadRes.ItemName = criticalData?.ItemName;
                        // Without critical data the point falls back to a default-constructed
                        // value.
                        appliedLoadRes.CheckPoint = criticalData?.CheckPoint ?? new();
                        var converter = new CheckValueConverter();
                        // The message is the coefficient in the converter's default format,
                        // followed by the converter's signOnly text for 1.
                        appliedLoadRes.CheckMessage = $"{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}";
                        // Only ULS cases get action-group letters put in front of the message;
                        // other case types keep the plain text.
                        if (maxAppLoadCase.CalcCase.CalcCaseType == CalcCaseType.ULS)
                        {
                            bool includePrestress = appliedLoadRes.IncludePrestressing;
                            // Each listed group repeats the same coefficient text. Prestressing
                            // alone gives P<msg>. Permanent or transient gives G<msg>, or P<msg>,
                            // G<msg> when prestressing is included. Accidental seismic gives
                            // G<msg>, V<msg>, or P<msg>, G<msg>, V<msg> with prestressing. Any
                            // other sub case keeps the plain message.
                            switch (appliedLoadRes.SubCaseType)
                            {
                                case SubCaseType.ULSPermanentPrestressing:
                                    appliedLoadRes.CheckMessage = $"P{appliedLoadRes.CheckMessage}";
                                    break;
                                case SubCaseType.ULSPermanentOrTransient:
                                    // The P part is rebuilt from the converter, while the G part
                                    // reuses CheckMessage, which still holds the plain text at
                                    // this point.
                                    if (includePrestress)
                                        appliedLoadRes.CheckMessage = $"P{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, G{appliedLoadRes.CheckMessage}";
                                    else
                                        appliedLoadRes.CheckMessage = $"G{appliedLoadRes.CheckMessage}";
                                    break;
                                case SubCaseType.ULSAccidentalSeismic:
                                    // With prestressing, the P and G parts are both rebuilt from
                                    // the converter, and only the last V part reuses the plain
                                    // CheckMessage.
                                    if (includePrestress)
                                        appliedLoadRes.CheckMessage = $"P{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, G{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, V{appliedLoadRes.CheckMessage}";
                                    else
                                        appliedLoadRes.CheckMessage = $"G{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, V{appliedLoadRes.CheckMessage}";
                                    break;
                            }
                        }
                        // The long message is copied from the short one only after the prefixes
                        // are applied, so both carry the same letters.
                        appliedLoadRes.LongCheckMessage = appliedLoadRes.CheckMessage;
                    }
                    else
                    {
                        // Without a result the applied-load row still appears, empty and marked
                        // not calculated.
                        appliedLoadRes.IsCalculated = false;
                        appliedLoadRes.CheckMessage = string.Empty;
                        appliedLoadRes.CalcCaseName = string.Empty;
                    }
                    appliedLoadRes.CheckType = SummaryCheckResData.SummaryCheckType.AppliedLoad;
                    // Pre-increment, so the applied-load row always takes key 1.
                    appliedLoadRes.Id = ++id;
                    summaryDict.Add(id, appliedLoadRes);                                            
                }

                // achievementSummary makes the concrete search use major strain instead of major
                // stress. The failure-increment search further down always uses major stress.
                var element2D = achievementSummary ? Element2DValue.AppStrainMajor : Element2DValue.AppStressMajor;
                // Only Wall2D parts are searched. A missing model member gives null, which is
                // passed on to the search helper.
                var wallMembers = dr2dModel != null && dr2dModel.Member != null ? dr2dModel.Member.Parts.OfType<Wall2D>() : null;
                // The largest concrete criterion at the displayed increment. The element it points
                // to is then used to fetch that element's full value set for the extra figures in
                // the row.
                var concreteMaxValue = maxAppLoadCase != null ? GetMaxCriteriaConrete(wallMembers, maxAppLoadCase, actCalcIncrIndex, element2D, true) : null;
                var concreteValues = concreteMaxValue != null ? maxAppLoadCase.GetElement2DValues(concreteMaxValue) : null;

                var allReinforcement = dr2dModel != null && dr2dModel.Member != null ? dr2dModel.Member.AllReinforcements : null;
                // Reinforcement is searched by applied strain at the displayed increment, then the
                // bar's full value set is fetched.
                var reinforceMaxValue = maxAppLoadCase != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCase, actCalcIncrIndex, Element1DValue.AppStrain, true) : null;
                var reinforceValue = reinforceMaxValue != null ? maxAppLoadCase.GetElement1DValues(reinforceMaxValue) : null;

                var alltendons = dr2dModel != null && dr2dModel.Member != null ? dr2dModel.Member.AllTendons : null;
                // Tendons are searched the same way as reinforcement, by applied strain.
                var tendonMaxValue = maxAppLoadCase != null ? GetMaxCriteriaTendon(alltendons, maxAppLoadCase, actCalcIncrIndex, Element1DValue.AppStrain, true) : null;
                var tendonValue = tendonMaxValue != null ? maxAppLoadCase.GetElement1DValues(tendonMaxValue) : null;
                // Averaging on concrete strain turns off the fcd reference for every row and, in
                // the concrete row, adds a strain-ratio label.
                bool useFcdref = !drDesignSetup.UseAveragingOnConcreteStrain;

                // ULS concrete summary
                SummaryCheckResData concreteRes = null;
                // summaryInfo chooses the short label over the ULS strength label. The same choice
                // is made again for each later row.
                string item = summaryInfo ? Resources.Concrete : Resources.UlsStrengthConcrete;
                // Only a criterion at or above zero, within a tolerance of 0.00001, counts as a
                // value. A null criterion, or one clearly below zero, goes to the no-value branch,
                // which passes zeros and false for the calculated argument.
                if (concreteMaxValue != null && concreteMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    var maxItem2D = concreteMaxValue.Part != null ? concreteMaxValue.Part.Name : string.Empty;
                    // Here the variable named strainMajor receives AppStressMajor and strainMinor
                    // receives AppStrainMajor. Each is 0 when the value set is missing or lacks
                    // that key.
                    if (concreteValues == null || !concreteValues.Values.TryGetValue(Element2DValue.AppStressMajor, out double strainMajor))
                        strainMajor = 0.0;
                    if (concreteValues == null || !concreteValues.Values.TryGetValue(Element2DValue.AppStrainMajor, out double strainMinor))
                        strainMinor = 0.0;
                    // The strain-ratio label is passed only when averaging is on, and null
                    // otherwise.
                    string pointId = drDesignSetup.UseAveragingOnConcreteStrain ? "εpl/εpl,lim:" : null;
                    concreteRes = GetSummaryCheckResData(maxAppLoadCase, concreteMaxValue.Value, strainMajor, strainMinor, increment, item, maxItem2D, true, useFcdref, pointId);
                }
                else
                {
                    // no value
                    concreteRes = GetSummaryCheckResData(maxAppLoadCase, 0, 0, 0, increment, item, string.Empty, false, useFcdref);
                }

                // At the failure increment, concrete is searched by major stress whatever
                // achievementSummary says.
                var concreteMaxValueLastIncr = maxAppLoadCase != null ? GetMaxCriteriaConrete(wallMembers, maxAppLoadCase, incrementMax, Element2DValue.AppStressMajor, true) : null;

                // The failure-increment value is capped at 10: 37.2 shows as 10 and 0.9 stays 0.9.
                // No result gives 0.
                concreteRes.CheckValueLastIncrement = concreteMaxValueLastIncr != null ? Math.Min(concreteMaxValueLastIncr.Value, 10) : 0;
                concreteRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                concreteRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                concreteRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                concreteRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();
                concreteRes.CheckType = SummaryCheckResData.SummaryCheckType.Concrete;
                // The concrete row uses the part's OperationId for both ids, with 0 when no part
                // was found.
                concreteRes.OperationId = concreteMaxValue != null && concreteMaxValue.Part != null ? concreteMaxValue.Part.OperationId : 0;
                concreteRes.UniqueId = concreteRes.OperationId;
                // Post-increment: with the applied-load row present, Id becomes 1 and the key is
                // 2; without it, Id becomes 0 and the key is 1.
                concreteRes.Id = id++;
                summaryDict.Add(id, concreteRes);

                // Concrete in tension check
                if (concreteTension)
                {
                    SummaryCheckResData concreteTensionRes = null;
                    // Tension is found by searching walls for AppStrainMin at the displayed
                    // increment.
                    var concreteInTensionMaxValue = maxAppLoadCase != null ? GetMaxCriteriaConrete(wallMembers, maxAppLoadCase, actCalcIncrIndex, Element2DValue.AppStrainMin, true) : null;
                    item = Resources.ConcreteInTension;
                    if (concreteInTensionMaxValue != null && concreteInTensionMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                    {
                        var maxItem2D = concreteInTensionMaxValue.Part != null ? concreteInTensionMaxValue.Part.Name : string.Empty;
                        var conInTensionValues = concreteInTensionMaxValue != null ? maxAppLoadCase.GetElement2DValues(concreteInTensionMaxValue) : null;
                        // strainMajor receives AppStressMajor and strainMinor receives
                        // AppStrainMin, each 0 when missing.
                        if (conInTensionValues == null || !conInTensionValues.Values.TryGetValue(Element2DValue.AppStressMajor, out double strainMajor))
                            strainMajor = 0.0;
                        if (conInTensionValues == null || !conInTensionValues.Values.TryGetValue(Element2DValue.AppStrainMin, out double strainMinor))
                            strainMinor = 0.0;
                        // Unlike the concrete row, no ratio label is passed to the tension row.
                        concreteTensionRes = GetSummaryCheckResData(maxAppLoadCase, concreteInTensionMaxValue.Value, strainMajor, strainMinor, increment, item, maxItem2D, true, useFcdref);
                    }
                    else
                    {
                        // no value
                        concreteTensionRes = GetSummaryCheckResData(maxAppLoadCase, 0, 0, 0, increment, item, string.Empty, false, useFcdref);
                    }

                    // Takes the value at the displayed increment (concrete uses the failure
                    // increment) and caps it at 10, the same as for concrete.
                    concreteTensionRes.CheckValueLastIncrement = concreteInTensionMaxValue != null ? Math.Min(concreteInTensionMaxValue.Value, 10) : 0;
                    // The tension row copies the same not-fully-applied flag, sub case and case
                    // data as the concrete row.
                    concreteTensionRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    concreteTensionRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    concreteTensionRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                    concreteTensionRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();
                    concreteTensionRes.CheckType = SummaryCheckResData.SummaryCheckType.ConcreteTension;
                    concreteTensionRes.OperationId = concreteInTensionMaxValue != null && concreteInTensionMaxValue.Part != null ? concreteInTensionMaxValue.Part.OperationId : 0;
                    concreteTensionRes.UniqueId = concreteTensionRes.OperationId;
                    // Uses the next key after the concrete row's key.
                    concreteTensionRes.Id = id++;
                    // This runs after GetSummaryCheckResData, so the tension row always ends up
                    // with the calculated flag false, whatever that call set.
                    concreteTensionRes.IsCalculated = false;
                    summaryDict.Add(id, concreteTensionRes);
                }

                // ULS reinforcement summary
                SummaryCheckResData reinforcementRes = null;
                // Reinforcement label, chosen by summaryInfo like the others.
                item = summaryInfo ? Resources.Reinforcement : Resources.UlsStrengthReinforcement;
                if (reinforceMaxValue != null && reinforceMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    // The item name for the row is taken from the maximum value by
                    // GetMinMaxValue1DItem.
                    var maxItem1D = GetMinMaxValue1DItem(reinforceMaxValue);
                    // value receives the applied strain and stress the applied stress, each 0 when
                    // the value set is missing or lacks the key.
                    if (reinforceValue == null || !reinforceValue.Values.TryGetValue(Element1DValue.AppStrain, out double value))
                        value = 0.0;
                    if (reinforceValue == null || !reinforceValue.Values.TryGetValue(Element1DValue.AppStress, out double stress))
                        stress = 0.0;
                    // The two trailing labels name the strain and stress ratios shown for
                    // reinforcement.
                    reinforcementRes = GetSummaryCheckResData(maxAppLoadCase, reinforceMaxValue.Value, value, stress, increment, item, maxItem1D, true, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }
                else
                {
                    // no value
                    reinforcementRes = GetSummaryCheckResData(maxAppLoadCase, 0, 0, 0, increment, item, string.Empty, false, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }

                // Unlike concrete, reinforcement is searched by applied strain at the failure
                // increment too.
                var reinforceMaxValueLastIncr = maxAppLoadCase != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCase, incrementMax, Element1DValue.AppStrain, true) : null;
                // Capped at 10 as for concrete, and 0 without a result.
                reinforcementRes.CheckValueLastIncrement = reinforceMaxValueLastIncr != null ? Math.Min(reinforceMaxValueLastIncr.Value, 10) : 0;
                reinforcementRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                reinforcementRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                reinforcementRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                reinforcementRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();                                
                reinforcementRes.CheckType = SummaryCheckResData.SummaryCheckType.Reinforcement;
                // Reinforcement ids come from the bar itself, its OperationId and its own
                // UniqueId, each 0 when no bar was found.
                reinforcementRes.OperationId = reinforceMaxValue != null && reinforceMaxValue.Reinforcement != null ? reinforceMaxValue.Reinforcement.OperationId : 0;
                reinforcementRes.UniqueId = reinforceMaxValue != null && reinforceMaxValue.Reinforcement != null ? reinforceMaxValue.Reinforcement.UniqueId : 0;
                reinforcementRes.Id = id++;
                summaryDict.Add(id, reinforcementRes);

                // ULS tendon summary
                SummaryCheckResData tendonRes = null;
                // Tendons use the reinforcement ratio labels below.
                item = summaryInfo ? Resources.Tendons : Resources.UlsStrengthTendon;
                // Same threshold as the other rows: at least zero within 0.00001.
                if (tendonMaxValue != null && tendonMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    var maxItem1D = GetMinMaxValue1DItem(tendonMaxValue);
                    // value receives applied strain and stress applied stress, 0 when missing.
                    if (tendonValue == null || !tendonValue.Values.TryGetValue(Element1DValue.AppStrain, out double value))
                        value = 0.0;
                    if (tendonValue == null || !tendonValue.Values.TryGetValue(Element1DValue.AppStress, out double stress))
                        stress = 0.0;
                    tendonRes = GetSummaryCheckResData(maxAppLoadCase, tendonMaxValue.Value, value, stress, increment, item, maxItem1D, true, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }
                else
                {
                    // no value
                    tendonRes = GetSummaryCheckResData(maxAppLoadCase, 0, 0, 0, increment, item, string.Empty, false, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }

                // Tendon maximum at the failure increment, again by applied strain.
                var tendonMaxValueLastIncr = maxAppLoadCase != null ? GetMaxCriteriaTendon(alltendons, maxAppLoadCase, incrementMax, Element1DValue.AppStrain, true) : null;
                // The tendon row is added only when a tendon maximum exists at both the displayed
                // and the failure increment. Otherwise the row is built but not stored, no key is
                // used, and the bond row takes the next key instead.
                if (tendonMaxValue != null && tendonMaxValueLastIncr != null)
                {
                    tendonRes.CheckValueLastIncrement = tendonMaxValueLastIncr != null ? Math.Min(tendonMaxValueLastIncr.Value, 10) : 0;
                    tendonRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    tendonRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    tendonRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                    tendonRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();
                    tendonRes.CheckType = SummaryCheckResData.SummaryCheckType.Tendon;
                    // Tendon ids come from the tendon object, each 0 when none is attached.
                    tendonRes.OperationId = tendonMaxValue != null && tendonMaxValue.Tendon != null ? tendonMaxValue.Tendon.OperationId : 0;
                    tendonRes.UniqueId = tendonMaxValue != null && tendonMaxValue.Tendon != null ? tendonMaxValue.Tendon.UniqueId : 0;
                    // Key follows the reinforcement row, or the tendon row is absent.
                    tendonRes.Id = id++;
                    summaryDict.Add(id, tendonRes);
                }

                // reinforcement bond model summary
                if (drDesignSetup != null && drDesignSetup.UseBondModel)
                {
                    // The bond check searches reinforcement by BondModelStress at the displayed
                    // increment.
                    var repotMaxValue = maxAppLoadCase != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCase, actCalcIncrIndex, Element1DValue.BondModelStress, true) : null;
                    var repotMaxValues = repotMaxValue != null ? maxAppLoadCase.GetElement1DValues(repotMaxValue) : null;
                    SummaryCheckResData reinfBondModelRes = null;
                    // Bond label, short or long according to summaryInfo.
                    item = summaryInfo ? Resources.Bond : Resources.BondModelCheck;
                    if (repotMaxValue != null && repotMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                    {
                        var maxItem1D = GetMinMaxValue1DItem(repotMaxValue);
                        // bondStress receives ConcreteStress and ss receives BondModelStress, each
                        // 0 when missing.
                        if (repotMaxValues == null || !repotMaxValues.Values.TryGetValue(Element1DValue.ConcreteStress, out double bondStress))
                            bondStress = 0.0;
                        if (repotMaxValues == null || !repotMaxValues.Values.TryGetValue(Element1DValue.BondModelStress, out double ss))
                            ss = 0.0;
                        // Only the stress-ratio label is passed for bond; the first label is null.
                        reinfBondModelRes = GetSummaryCheckResData(maxAppLoadCase, repotMaxValue.Value, bondStress, ss, increment, item, maxItem1D, true, useFcdref, null, "τb/fbd:");
                    }
                    else
                    {
                        // no value
                        reinfBondModelRes = GetSummaryCheckResData(maxAppLoadCase, 0, 0, 0, increment, item, string.Empty, false, useFcdref, null, "τb/fbd:");
                    }

                    // Bond stress is searched again at the failure increment and capped at 10
                    // below.
                    var repotMaxValueLastIncr = maxAppLoadCase != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCase, incrementMax, Element1DValue.BondModelStress, true) : null;
                    reinfBondModelRes.CheckValueLastIncrement = repotMaxValueLastIncr != null ? Math.Min(repotMaxValueLastIncr.Value, 10) : 0;
                    reinfBondModelRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    reinfBondModelRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCase, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    reinfBondModelRes.CalcCaseType = maxAppLoadCase?.CalcCase.CalcCaseType ?? 0;
                    reinfBondModelRes.IncludePrestressing = maxAppLoadCase != null && maxAppLoadCase.CalcCase.IsAnyPrestressingImpulse();
                    reinfBondModelRes.CheckType = SummaryCheckResData.SummaryCheckType.BondModel;
                    // Bond ids come from the reinforcement bar that holds the maximum, each 0 when
                    // none was found.
                    reinfBondModelRes.OperationId = repotMaxValue != null && repotMaxValue.Reinforcement != null ? repotMaxValue.Reinforcement.OperationId : 0;
                    reinfBondModelRes.UniqueId = repotMaxValue != null && repotMaxValue.Reinforcement != null ? repotMaxValue.Reinforcement.UniqueId : 0;
                    // Takes the next key after whichever rows came before.
                    reinfBondModelRes.Id = id++;
                    summaryDict.Add(id, reinfBondModelRes);
                }

            }

            // 3D summary results
            if (ModelProvider.ModelDR is IDRModel3D dr3dModel)
            {
                // The 3D branch repeats the 2D steps on Solid3D parts, with Element3DValue keys
                // and its own counter. Its keys therefore also begin at 1.
                var maxAppLoadCaseCharac = GetExtremeDRDResultForCalcCases(calcCases, CombinationType.SLSCharacteristic);
                // No result and no SLS characteristic combination ends the method with no 3D rows
                // added.
                if (maxAppLoadCaseCharac == null && !IsAvailableCombination(calcCases, CombinationType.SLSCharacteristic))
                    return;

                // Key counter for the 3D rows, used in the same pre- and post-increment pattern as
                // the 2D counter.
                int scid = 0;
                int actCalcIncrIndex = GetActualIncrementIndex(maxAppLoadCaseCharac, actualIncrementIndex, arcLengthIncremetType);
                // Besides the range check, this also gives NaN when IncrementCoeffs is null or the
                // index is -1.
                var increment = maxAppLoadCaseCharac?.IncrementCoeffs != null && actCalcIncrIndex > -1 && actCalcIncrIndex < maxAppLoadCaseCharac.IncrementCoeffs.Count() ? maxAppLoadCaseCharac.IncrementCoeffs.ElementAt(actCalcIncrIndex) : double.NaN;

                // Critical spot data for the 3D applied-load row.
                SummaryCheckResData criticalData = GetSummaryCheckCriticalData(maxAppLoadCaseCharac, actCalcIncrIndex, summaryInfo);

                // last increment
                var incrementMax = GetActualIncrementIndex(maxAppLoadCaseCharac, -1, ArcLengthIncremetType.Failure);
                // Coefficient at the failure increment; the flag on the next line is copied into
                // every 3D row.
                var incrementLastIncrement = maxAppLoadCaseCharac != null && incrementMax < maxAppLoadCaseCharac.IncrementCoeffs.Count() ? maxAppLoadCaseCharac.IncrementCoeffs.ElementAt(incrementMax) : double.NaN;
                // True when that coefficient is below 1 according to IsLesser with the
                // notAppliedIncrementCheck tolerance; NaN gives false.
                var notAppliedAllLoadLastIncrement = !double.IsNaN(incrementLastIncrement) && incrementLastIncrement.IsLesser(1, notAppliedIncrementCheck);

                if (appliedLoad) 
                {
                    // Created with the design code and the applied-load label even when there is
                    // no result.
                    SummaryCheckResData appliedLoadRes = new(drdesignWsData.HeaderData.DesignCode) { Name = Resources.AppLoad };
                    if (maxAppLoadCaseCharac != null)
                    {
                        appliedLoadRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                        appliedLoadRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                        appliedLoadRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();
                        // Inverse of the coefficient against the limit of 1.0: 0.8 gives 1.25, and
                        // a coefficient within 0.001 of zero, or NaN, gives 1000.
                        appliedLoadRes.CheckValue = increment.IsZero(0.001) || double.IsNaN(increment) ? 1000 : 1 / increment;
                        // Same inversion at the failure increment.
                        appliedLoadRes.CheckValueLastIncrement = incrementLastIncrement.IsZero(0.001) || double.IsNaN(incrementLastIncrement) ? 1000 : 1 / incrementLastIncrement;
                        appliedLoadRes.LimitCheckValue = 1.0;
                        appliedLoadRes.IsCalculated = true;
                        appliedLoadRes.CalcCaseId = maxAppLoadCaseCharac.CalcCase.Id;
                        appliedLoadRes.CalcCaseName = maxAppLoadCaseCharac.CalcCase.Name;
                        appliedLoadRes.Increment = increment;
                        appliedLoadRes.CalcCaseType = maxAppLoadCaseCharac.CalcCase.CalcCaseType;
                        appliedLoadRes.ItemName = criticalData?.ItemName;
                        // With no critical data the point is a default Point3D, which is the
                        // origin.
                        appliedLoadRes.CheckPoint = criticalData?.CheckPoint ?? new Point3D();
                        var converter = new CheckValueConverter();   
                        // Default-formatted coefficient followed by the signOnly text for 1.
                        appliedLoadRes.CheckMessage = $"{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}";
                        // Only ULS cases get the P, G and V prefixes.
                        if (maxAppLoadCaseCharac.CalcCase.CalcCaseType == CalcCaseType.ULS)
                        {
                            bool includePrestress = appliedLoadRes.IncludePrestressing;
                            // Same prefixing rules as in the 2D branch; other sub cases keep the
                            // plain message.
                            switch (appliedLoadRes.SubCaseType)
                            {
                                case SubCaseType.ULSPermanentPrestressing:
                                    appliedLoadRes.CheckMessage = $"P{appliedLoadRes.CheckMessage}";
                                    break;
                                case SubCaseType.ULSPermanentOrTransient:
                                    if (includePrestress)
                                        appliedLoadRes.CheckMessage = $"P{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, G{appliedLoadRes.CheckMessage}";
                                    else
                                        appliedLoadRes.CheckMessage = $"G{appliedLoadRes.CheckMessage}";
                                    break;
                                case SubCaseType.ULSAccidentalSeismic:
                                    if (includePrestress)
                                        appliedLoadRes.CheckMessage = $"P{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, G{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, V{appliedLoadRes.CheckMessage}";
                                    else
                                        appliedLoadRes.CheckMessage = $"G{converter.Convert(increment, typeof(string), "default", null) as string}{converter.Convert(1d, typeof(string), "signOnly", null)}, V{appliedLoadRes.CheckMessage}";
                                    break;
                            }
                        }
                        // Copied after prefixing so the long and short messages match.
                        appliedLoadRes.LongCheckMessage = appliedLoadRes.CheckMessage;
                    }
                    else
                    {
                        // Empty row marked not calculated when there is no result.
                        appliedLoadRes.IsCalculated = false;
                        appliedLoadRes.CheckMessage = string.Empty;
                        appliedLoadRes.CalcCaseName = string.Empty;
                    }
                    appliedLoadRes.CheckType = SummaryCheckResData.SummaryCheckType.AppliedLoad;
                    // The 3D applied-load row always takes key 1.
                    appliedLoadRes.Id = ++scid;
                    summaryDict.Add(scid, appliedLoadRes);
                }
                // Strain or stress search for concrete, chosen by achievementSummary.
                var element3D = achievementSummary ? Element3DValue.AppStrainMajor : Element3DValue.AppStressMajor;
                // Only Solid3D parts are searched; a missing member passes null on.
                var solidMembers = dr3dModel != null && dr3dModel.Member != null ? dr3dModel.Member.Parts.OfType<Solid3D>() : null;
                // Largest concrete criterion over the solids at the displayed increment, followed
                // by that element's full value set.
                var concreteMaxValue = maxAppLoadCaseCharac != null ? GetMaxCriteriaConrete(solidMembers, maxAppLoadCaseCharac, actCalcIncrIndex, element3D, true) : null;
                var concreteValues = concreteMaxValue != null ? maxAppLoadCaseCharac.GetElement3DValues(concreteMaxValue) : null;

                var allReinforcement = dr3dModel != null && dr3dModel.Member != null ? dr3dModel.Member.AllReinforcements : null;
                // Reinforcement and tendons are found by applied strain, as in the 2D branch.
                var reinforceMaxValue = maxAppLoadCaseCharac != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCaseCharac, actCalcIncrIndex, Element1DValue.AppStrain, true) : null;
                var reinforceValue = reinforceMaxValue != null ? maxAppLoadCaseCharac.GetElement1DValues(reinforceMaxValue) : null;

                var allTendons = dr3dModel != null && dr3dModel.Member != null ? dr3dModel.Member.AllTendons : null;
                var tendonMaxValue = maxAppLoadCaseCharac != null ? GetMaxCriteriaTendon(allTendons, maxAppLoadCaseCharac, actCalcIncrIndex, Element1DValue.AppStrain, true) : null;
                var tendonValue = tendonMaxValue != null ? maxAppLoadCaseCharac.GetElement1DValues(tendonMaxValue) : null;
                // Averaging on concrete strain turns off the fcd reference for the 3D rows.
                bool useFcdref = !drDesignSetup.UseAveragingOnConcreteStrain;

                // ULS concrete summary
                SummaryCheckResData concreteRes = null;
                string item = summaryInfo ? Resources.Concrete : Resources.UlsStrengthConcrete;
                // At least zero within 0.00001 counts as a value; otherwise a zero-filled row with
                // false for the calculated argument is built.
                if (concreteMaxValue != null && concreteMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    var maxItem3D = concreteMaxValue.Part != null ? concreteMaxValue.Part.Name : string.Empty;
                    // strainMajor receives AppStressMajor and strainMinor AppStrainMajor, each 0
                    // when missing.
                    if (concreteValues == null || !concreteValues.Values.TryGetValue(Element3DValue.AppStressMajor, out double strainMajor))
                        strainMajor = 0.0;
                    if (concreteValues == null || !concreteValues.Values.TryGetValue(Element3DValue.AppStrainMajor, out double strainMinor))
                        strainMinor = 0.0;
                    // Strain-ratio label only with averaging on.
                    var pointId = drDesignSetup.UseAveragingOnConcreteStrain ? "εpl/εpl,lim:" : null;
                    concreteRes = GetSummaryCheckResData(maxAppLoadCaseCharac, concreteMaxValue.Value, strainMajor, strainMinor, increment, item, maxItem3D, true, useFcdref, pointId);
                }
                else
                {
                    // no value
                    concreteRes = GetSummaryCheckResData(maxAppLoadCaseCharac, 0, 0, 0, increment, item, string.Empty, false, useFcdref);
                }

                // At the failure increment, solids are always searched by major stress.
                var concreteMaxValueLastIncr = maxAppLoadCaseCharac != null ? GetMaxCriteriaConrete(solidMembers, maxAppLoadCaseCharac, incrementMax, Element3DValue.AppStressMajor, true) : null;

                // Capped at 10, and 0 with no result.
                concreteRes.CheckValueLastIncrement = concreteMaxValueLastIncr != null ? Math.Min(concreteMaxValueLastIncr.Value, 10) : 0;
                concreteRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                concreteRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                concreteRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                concreteRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();
                concreteRes.CheckType = SummaryCheckResData.SummaryCheckType.Concrete;
                // Part OperationId serves as both ids, 0 without a part.
                concreteRes.OperationId = concreteMaxValue != null && concreteMaxValue.Part != null ? concreteMaxValue.Part.OperationId : 0;
                concreteRes.UniqueId = concreteRes.OperationId;
                // Post-increment: key 2 after the applied-load row, or key 1 without it.
                concreteRes.Id = scid++;
                summaryDict.Add(scid, concreteRes);

                // concrete tension
                // Concrete in tension check
                if (concreteTension)
                {
                    SummaryCheckResData conTensionRes = null;
                    // Tension in solids is found by AppStrainMin at the displayed increment.
                    var concreteInTensionMaxValue = maxAppLoadCaseCharac != null ? GetMaxCriteriaConrete(solidMembers, maxAppLoadCaseCharac, actCalcIncrIndex, Element3DValue.AppStrainMin, true)  : null;
                    item = Resources.ConcreteInTension;
                    if (concreteInTensionMaxValue != null && concreteInTensionMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                    {
                        var maxItem2D = concreteInTensionMaxValue != null && concreteInTensionMaxValue.Part != null ? concreteInTensionMaxValue.Part.Name : string.Empty;
                        var conInTensionValues = concreteInTensionMaxValue != null ? maxAppLoadCaseCharac.GetElement3DValues(concreteInTensionMaxValue) : null;                       
                        // strainMajor receives AppStressMajor and strainMinor AppStrainMin, 0 when
                        // missing.
                        if (conInTensionValues == null || !conInTensionValues.Values.TryGetValue(Element3DValue.AppStressMajor, out double strainMajor))
                            strainMajor = 0.0;
                        if (conInTensionValues == null || !conInTensionValues.Values.TryGetValue(Element3DValue.AppStrainMin, out double strainMinor))
                            strainMinor = 0.0;
                        conTensionRes = GetSummaryCheckResData(maxAppLoadCaseCharac, concreteInTensionMaxValue.Value, strainMajor, strainMinor, increment, item, maxItem2D, true, useFcdref);
                    }
                    else
                    {
                        // no value
                        conTensionRes = GetSummaryCheckResData(maxAppLoadCaseCharac, 0, 0, 0, increment, item, string.Empty, false, useFcdref);
                    }

                    // The displayed-increment tension value is used here, capped at 10.
                    conTensionRes.CheckValueLastIncrement = concreteInTensionMaxValue != null ? Math.Min(concreteInTensionMaxValue.Value, 10) : 0;
                    conTensionRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    conTensionRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    conTensionRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                    conTensionRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();
                    conTensionRes.CheckType = SummaryCheckResData.SummaryCheckType.ConcreteTension;
                    conTensionRes.OperationId = concreteInTensionMaxValue != null && concreteInTensionMaxValue.Part != null ? concreteInTensionMaxValue.Part.OperationId : 0;
                    conTensionRes.UniqueId = conTensionRes.OperationId;
                    conTensionRes.Id = scid++;
                    // Set after building the row, so the 3D tension row is always marked not
                    // calculated.
                    conTensionRes.IsCalculated = false;
                    summaryDict.Add(scid, conTensionRes);
                }

                // ULS reinforcement summary
                SummaryCheckResData reinforcementRes = null;
                // Reinforcement label, chosen by summaryInfo.
                item = summaryInfo ? Resources.Reinforcement : Resources.UlsStrengthReinforcement;
                if (reinforceMaxValue != null && reinforceMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    var maxItem1D = GetMinMaxValue1DItem(reinforceMaxValue);
                    // Applied strain and applied stress of the critical bar, each 0 when missing.
                    if (reinforceValue == null || !reinforceValue.Values.TryGetValue(Element1DValue.AppStrain, out double value))
                        value = 0.0;
                    if (reinforceValue == null || !reinforceValue.Values.TryGetValue(Element1DValue.AppStress, out double stress))
                        stress = 0.0;
                    reinforcementRes = GetSummaryCheckResData(maxAppLoadCaseCharac, reinforceMaxValue.Value, value, stress, increment, item, maxItem1D, true, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }
                else
                {
                    // no value
                    reinforcementRes = GetSummaryCheckResData(maxAppLoadCaseCharac, 0, 0, 0, increment, item, string.Empty, false, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }

                // Failure-increment reinforcement maximum by applied strain, capped at 10 below.
                var reinforceMaxValueLastIncr = maxAppLoadCaseCharac != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCaseCharac, incrementMax, Element1DValue.AppStrain, true) : null;
                reinforcementRes.CheckValueLastIncrement = reinforceMaxValueLastIncr != null ? Math.Min(reinforceMaxValueLastIncr.Value, 10) : 0;
                reinforcementRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                reinforcementRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                reinforcementRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                reinforcementRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();                
                reinforcementRes.CheckType = SummaryCheckResData.SummaryCheckType.Reinforcement;
                // Ids come from the bar, 0 when none was found.
                reinforcementRes.OperationId = reinforceMaxValue != null && reinforceMaxValue.Reinforcement != null ? reinforceMaxValue.Reinforcement.OperationId : 0;
                reinforcementRes.UniqueId = reinforceMaxValue != null && reinforceMaxValue.Reinforcement != null ? reinforceMaxValue.Reinforcement.UniqueId : 0;
                reinforcementRes.Id = scid++;
                summaryDict.Add(scid, reinforcementRes);

                // ULS tendon summary
                SummaryCheckResData tendonRes = null;
                item = summaryInfo ? Resources.Tendons : Resources.UlsStrengthTendon;
                // Same threshold for tendons: at least zero within 0.00001.
                if (tendonMaxValue != null && tendonMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                {
                    var maxItem1D = GetMinMaxValue1DItem(tendonMaxValue);
                    if (tendonValue == null || !tendonValue.Values.TryGetValue(Element1DValue.AppStrain, out double value))
                        value = 0.0;
                    if (tendonValue == null || !tendonValue.Values.TryGetValue(Element1DValue.AppStress, out double stress))
                        stress = 0.0;
                    tendonRes = GetSummaryCheckResData(maxAppLoadCaseCharac, tendonMaxValue.Value, value, stress, increment, item, maxItem1D, true, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }
                else
                {
                    // no value
                    tendonRes = GetSummaryCheckResData(maxAppLoadCaseCharac, 0, 0, 0, increment, item, string.Empty, false, useFcdref, "εs/εs,lim:", "σs/σs,lim:");
                }

                var tendonMaxValueLastIncr = maxAppLoadCaseCharac != null ? GetMaxCriteriaTendon(allTendons, maxAppLoadCaseCharac, incrementMax, Element1DValue.AppStrain, true) : null;
                // The row is stored only when tendon maxima exist at both increments; otherwise no
                // key is used.
                if (tendonMaxValue != null && tendonMaxValueLastIncr != null)
                {
                    tendonRes.CheckValueLastIncrement = tendonMaxValueLastIncr != null ? Math.Min(tendonMaxValueLastIncr.Value, 10) : 0;
                    tendonRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    tendonRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    tendonRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                    tendonRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();
                    tendonRes.CheckType = SummaryCheckResData.SummaryCheckType.Tendon;
                    tendonRes.OperationId = tendonMaxValue != null && tendonMaxValue.Tendon != null ? tendonMaxValue.Tendon.OperationId : 0;
                    tendonRes.UniqueId = tendonMaxValue != null && tendonMaxValue.Tendon != null ? tendonMaxValue.Tendon.UniqueId : 0;
                    // Next key after the reinforcement row.
                    tendonRes.Id = scid++;
                    summaryDict.Add(scid, tendonRes);
                }

                // reinforcement bond model summary
                if (drDesignSetup != null && drDesignSetup.UseBondModel)
                {
                    // The bond criterion for the 3D model is searched by BondModelStress over all
                    // reinforcement.
                    var repotMaxValue = maxAppLoadCaseCharac != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCaseCharac, actCalcIncrIndex, Element1DValue.BondModelStress, true) : null;
                    var repotMaxValues = repotMaxValue != null ? maxAppLoadCaseCharac.GetElement1DValues(repotMaxValue) : null;
                    SummaryCheckResData repotRes = null;
                    item = summaryInfo ? Resources.Bond : Resources.BondModelCheck;
                    if (repotMaxValue != null && repotMaxValue.Value.IsGreaterOrEqual(0, 0.00001))
                    {
                        var maxItem1D = GetMinMaxValue1DItem(repotMaxValue);

                        // bondStress receives ConcreteStress and ss BondModelStress, 0 when
                        // missing.
                        if (repotMaxValues == null || !repotMaxValues.Values.TryGetValue(Element1DValue.ConcreteStress, out double bondStress))
                            bondStress = 0.0;
                        if (repotMaxValues == null || !repotMaxValues.Values.TryGetValue(Element1DValue.BondModelStress, out double ss))
                            ss = 0.0;
                        // Only the stress-ratio label is passed.
                        repotRes = GetSummaryCheckResData(maxAppLoadCaseCharac, repotMaxValue.Value, bondStress, ss, increment, item, maxItem1D, true, useFcdref, null, "τb/fbd:");
                    }
                    else
                    {
                        // no value
                        repotRes = GetSummaryCheckResData(maxAppLoadCaseCharac, 0, 0, 0, increment, item, string.Empty, false, useFcdref, null, "τb/fbd:");
                    }

                    // Bond maximum at the failure increment, capped at 10 on the next line.
                    var repotMaxValueLastIncr = maxAppLoadCaseCharac != null ? GetMaxCriteriaReinforcement(allReinforcement, maxAppLoadCaseCharac, incrementMax, Element1DValue.BondModelStress, true) : null;
                    repotRes.CheckValueLastIncrement = repotMaxValueLastIncr != null ? Math.Min(repotMaxValueLastIncr.Value, 10) : 0;
                    repotRes.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
                    repotRes.SubCaseType = GetDrdResultSubCaseType(maxAppLoadCaseCharac, actCalcIncrIndex, drDesignSetup.SolverCalculationMethod);
                    repotRes.CalcCaseType = maxAppLoadCaseCharac?.CalcCase.CalcCaseType ?? 0;
                    repotRes.IncludePrestressing = maxAppLoadCaseCharac != null && maxAppLoadCaseCharac.CalcCase.IsAnyPrestressingImpulse();
                    repotRes.CheckType = SummaryCheckResData.SummaryCheckType.BondModel;
                    // Bond ids come from the bar that holds the maximum, each 0 when none was
                    // found.
                    repotRes.OperationId = repotMaxValue != null && repotMaxValue.Reinforcement != null ? repotMaxValue.Reinforcement.OperationId : 0;
                    repotRes.UniqueId = repotMaxValue != null && repotMaxValue.Reinforcement != null ? repotMaxValue.Reinforcement.UniqueId : 0;
                    // Final 3D row, with the next key in sequence.
                    repotRes.Id = scid++;
                    summaryDict.Add(scid, repotRes);
                }
            }
        }
    }
}
