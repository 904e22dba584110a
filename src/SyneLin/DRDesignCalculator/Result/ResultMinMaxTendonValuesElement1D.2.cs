/*
 * Computes per-element minimum and maximum tendon stress ranges from a design result at the
 * current increment, in two variants. Both keep each tendon's result elements whose ids are in the
 * valid id set, and build a per-tendon map from result element to a (min, max) stress pair. They
 * then pass the elements, that map and a list of value, selector and factor inputs to
 * CollectMinMaxTendonValues and return its result. The first variant fills the pairs only for
 * non-linear results, from bond-scaled stress extremes widened by tendon forces. The second
 * requires a non-linear result and derives a symmetric range from bond element data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result {
    /// <summary>
    /// Result class containing minimal and maximal tendon stress values at each results element.
    /// </summary>
    internal partial class ResultMinMaxTendonValuesElement1D {

        /// <summary>
        /// Handles both linear and non-linear results; for a linear result every tendon gets an
        /// empty stress map, so only the collected elements and inputs carry data.
        /// </summary>
        private bool ComputeMinMaxTendonValues(IEnumerable<ITendon2D> tendons) {
            var resultElements = new List<ResultElement1D>();
            var tendonStressResult = new Dictionary<ITendon2D, TendonRangeSource>();
            var wasNonLinear = drdResult is IDRDResultNonLinear;

            var elementResultIds = GetElementResultIds(drdResult as IDRDResult);
            // Valid ids are the result ids that pass IsPositiveCount, mapped through
            // GetCountValue; elements whose id is not in this set are not collected.
            var validElementIds = new HashSet<int>(elementResultIds
                .Where(TendonValueCalculator.IsPositiveCount)
                .Select(TendonValueCalculator.GetCountValue));

            foreach (var tendon in tendons) {
                var tendonElements = drdResult.GetElement1DValues(tendon, increment);
                // A tendon with no element values is skipped entirely and gets no entry in
                // tendonStressResult.
                if (tendonElements == null) continue;

                // Only valid-id elements are collected, while the stress loop below walks all of
                // this tendon's elements.
                resultElements.AddRange(tendonElements.Where(e => validElementIds.Contains(e.ElementId.Id)));

                // Stays empty for linear results, so no force widening happens in that case.
                IDictionary<int, Tuple<double, double>> forcesDict = new Dictionary<int, Tuple<double, double>>();
                if (drdResult is IDRDResultNonLinear) {
                    forcesDict = (drdResult as IDRDResultNonLinear).ReadForcesTendon(tendon, increment);
                }

                var strainsDic = new Dictionary<ResultElement1DBase, Tuple<double, double>>();

                if (wasNonLinear) {
                    ReadStrainsStresses(tendon, drdResult as IDRDResultNonLinear, out IDictionary<int, MinMaxStrainStress> tendonMinMaxDict);

                    foreach (var resultElement1D in tendonElements) {
                        // The ContainsKey check keeps the first pair computed for an element if
                        // the same element appears twice.
                        if (tendonMinMaxDict.TryGetValue(resultElement1D.ElementId.Id, out var stRes) &&
                            !strainsDic.ContainsKey(resultElement1D)) {
                            // Example: Bond 0.5 with MinStress -200 and MaxStress 300 gives -100
                            // and 150; a force tuple of (-120, 140) then widens this to (-120,
                            // 150).
                            var minStress = tendon.Bond * stRes.MinStress;
                            var maxStress = tendon.Bond * stRes.MaxStress;
                            if (forcesDict.TryGetValue(resultElement1D.ElementId.Id, out var sts)) {
                                minStress = Math.Min(minStress, sts.Item1);
                                maxStress = Math.Max(maxStress, sts.Item2);
                            }

                            strainsDic[resultElement1D] = new Tuple<double, double>(minStress, maxStress);
                        }
                    }
                }

                // Strain and Force are always zero here; only the min/max map carries per-element
                // data.
                tendonStressResult[tendon] = new TendonRangeSource {
                    Strain = 0d,
                    Force = 0d,
                    MinMaxStrainStress = strainsDic
                };
            }

            // Each input pairs an Element1DValue with a selector and a scale factor for
            // CollectMinMaxTendonValues.
            var forcesK2 = new List<MinMaxTendonInput>();
            forcesK2.Add(new MinMaxTendonInput {
                Value = Element1DValue.StrengthTensionY,
                Selector = TendonValueCalculator.GetForceValue,
                Factor = 0.001
            });
            forcesK2.Add(new MinMaxTendonInput {
                Value = Element1DValue.ForceTensionY,
                Selector = TendonValueCalculator.GetStrainValue,
                Factor = 1e-05
            });
            forcesK2.Add(new MinMaxTendonInput {
                Value = Element1DValue.StressTensionY,
                Selector = TendonValueCalculator.ComputeMinValue,
                Factor = 0.001
            });
            return CollectMinMaxTendonValues(tendons, resultElements.ToList<ResultElement1DBase>(), forcesK2, tendonStressResult);

        }

        private bool ComputeNonLinearMinMaxValues(IEnumerable<ITendon2D> tendons) {
            var resultElements = new List<ResultElement1D>();
            var tendonStressResult = new Dictionary<ITendon2D, TendonRangeSource>();
            // Returns false without collecting anything when the result is not non-linear.
            if (!(drdResult is IDRDResultNonLinear nonLinearResult)) return false;
            var elementResultIds = GetElementResultIds(drdResult);
            var validElementIds = new HashSet<int>(elementResultIds
                .Where(TendonValueCalculator.IsPositiveCount)
                .Select(TendonValueCalculator.GetCountValue));

            foreach (var tendon in tendons) {
                var tendonElementsUnsupportedType = nonLinearResult.GetElement1DValues(tendon, increment);
                IEnumerable<ResultElement1D> tendonElements = null;

                if (tendonElementsUnsupportedType != null) {
                    tendonElements = tendonElementsUnsupportedType.Where(e => validElementIds.Contains(e.ElementId.Id)).ToList();
                }

                // Tendons whose element values are null get no range entry.
                if (tendonElements != null) {
                    resultElements.AddRange(tendonElements);
                    var fu = Math.Abs(drdResult.PrestressingSteelMat.Fu);

                    var strainsDic = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
                    var dataTendon = nonLinearResult.ReadDataTendon(tendon);
                    if (dataTendon != null)
                        foreach (var dataElement1D in dataTendon) {
                            // Data elements are matched to filtered result elements by HasSameId;
                            // data for elements outside the valid id set is dropped.
                            var resultElement1D = tendonElements.FirstOrDefault(e => HasSameId(e, dataElement1D));

                            if (resultElement1D == null) {
                                continue;
                            }

                            var dataElementTend = dataElement1D as DataBondElement1D;

                            // Example: MinSigmaPS 10, MinEpsilonS 0.001, EModulus 200000, SigmaPS
                            // 900 and fu 1800 give 10 + 0.001 * 200000 * 0.5 = 110.
                            var stressDelta = Math.Abs(dataElementTend.MinSigmaPS +
                                               dataElementTend.MinEpsilonS * dataElementTend.EModulus * (dataElementTend.SigmaPS / fu));

                            // The range is symmetric about zero; if several data elements match
                            // the same result element, the last one wins.
                            strainsDic[resultElement1D] = new Tuple<double, double>(-stressDelta, stressDelta);

                        }

                    tendonStressResult[tendon] = new TendonRangeSource {
                        Strain = 0d,
                        Force = 0d,
                        MinMaxStrainStress = strainsDic
                    };
                }
            }

            // Same input shape as in ComputeMinMaxTendonValues, but with two values and different
            // selectors and factors.
            var forcesK15 = new List<MinMaxTendonInput>();
            forcesK15.Add(new MinMaxTendonInput {
                Value = Element1DValue.StrainTensionY,
                Selector = TendonValueCalculator.GetPositionValue,
                Factor = 1e-08
            });
            forcesK15.Add(new MinMaxTendonInput {
                Value = Element1DValue.StressRangeY,
                Selector = TendonValueCalculator.GetScaledValue,
                Factor = 1e-05
            });

            return CollectMinMaxTendonValues(tendons, resultElements.ToList<ResultElement1DBase>(), forcesK15, tendonStressResult);

        }
    }
}
