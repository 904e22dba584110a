/*
 * Gathers non-linear design results for a set of tendons and hands them to a shared
 * CollectMinMaxTendonValues overload, together with a list of MinMaxTendonInput entries naming the
 * value to evaluate, a comparer and a tolerance. Each collector first returns false when drdResult
 * is not an IDRDResultNonLinear. It then keeps only items whose load case id is in the set built
 * from the building model's load case result values. The first collector also builds a per-tendon
 * bond range; the other two pass an empty tendon dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ABC.BuildingModel.DataModel.Base;
using ABC.BuildingModel.DataModel.DatModel.Base;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    internal partial class ResultMinMaxTendonValuesElement1D
    {
        /// <summary>
        /// Collects element results for normal and bond stress in tendons, with a symmetric bond
        /// range for each bonded element.
        /// </summary>
        private bool CollectMinMaxTendonValues(IEnumerable<ITendon2D> tendons)
        {
            var nonLinearResult = drdResult as IDRDResultNonLinear;
            if (nonLinearResult == null)
            {
                return false;
            }

            var result = new List<ResultElement1D>();
            var tendonDataDictionary = new Dictionary<ITendon2D, TendonRangeSource>();
            // Load cases whose result value is double.MaxValue are left out. For example, values
            // {1: 2.5, 2: double.MaxValue} give the set {1}.
            var lcs = new HashSet<int>(_parent.BuildingModel.GetLcResultValues(drdResult.DR.DRDInput.LC).Where(x => x.Value != double.MaxValue).Select(x => x.Key));
            foreach (var tendon in tendons)
            {
                // A tendon with a null result list is skipped entirely, so it gets no entry in
                // tendonDataDictionary.
                var elements = nonLinearResult.GetDesignTendonElementResults(tendon, increment)?.Where(x => lcs.Contains(x.StateAndCrossSection.LoadCase.CaseId))?.ToList();
                if (elements != null)
                {
                    result.AddRange(elements);

                    var pairsLambda = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
                    var appliedTendons = nonLinearResult.GetAppliedTendonElements(tendon);
                    if (appliedTendons != null)
                    {

                        foreach (DataElement1D dataElement1D in appliedTendons)
                        {
                            // Applied elements are matched to result elements by Id. Result
                            // elements with no applied counterpart get no range pair.
                            ResultElement1D resultElement = elements.FirstOrDefault(x => (x.Element as DataElement1D).Id == dataElement1D.Id);
                            if (resultElement != null)
                            {
                                // The range is symmetric around zero. A BondProperty of -0.8 or
                                // 0.8 gives the pair (-0.8, 0.8).
                                float lambda = Math.Abs((dataElement1D as DataBondElement1D).BondProperty);
                                // Dictionary.Add throws if two applied elements match the same
                                // result element.
                                pairsLambda.Add(resultElement, new Tuple<double, double>(-lambda, lambda));
                            }
                        }
                    }

                    // The stress bounds start at zero. Add throws if the same tendon occurs twice
                    // in tendons.
                    tendonDataDictionary.Add(tendon, new TendonRangeSource { sigmaMax = 0.0, sigmaMin = 0.0, lambdaPair = pairsLambda });
                }
            }

            var mmvElement1Ds = new List<MinMaxTendonInput>();
            // Each value type carries its own tolerance, which goes to the shared overload
            // together with its comparer.
            mmvElement1Ds.Add(new MinMaxTendonInput { Element1DValue = Element1DValue.NormalStressInTendon, lcValueComparer = TendonValueCalculator.PredicateMethods.ReadPositionCoordinate, eps = 1e-8 });
            mmvElement1Ds.Add(new MinMaxTendonInput { Element1DValue = Element1DValue.BondStressInTendon, lcValueComparer = TendonValueCalculator.PredicateMethods.ScaleByBase, eps = 1e-5 });
            // tendons is enumerated again by the overload, so the sequence must give the same
            // tendons a second time.
            return CollectMinMaxTendonValues(tendons, result.ToList<ResultElement1DBase>(), mmvElement1Ds, tendonDataDictionary);
        }

        /// <summary>
        /// Collects nodal result pairs of each tendon for the cracked-state evaluation.
        /// </summary>
        private bool CollectTendonPairValues(IEnumerable<ITendon2D> tendons)
        {
            var nonLinearResult = drdResult as IDRDResultNonLinear;
            if (nonLinearResult == null)
            {
                return false;
            }
            var result = new List<ResultElement1DBase>();
            var tendonDataDictionary = new Dictionary<ITendon2D, TendonRangeSource>();
            var lcs = new HashSet<int>(_parent.BuildingModel.GetLcResultValues(drdResult.DR.DRDInput.LC).Where(x => x.Value != double.MaxValue).Select(x => x.Key));
            foreach (var tendon in tendons)
            {
                var tendonResults = nonLinearResult.GetDesignTendonNodalClassResults(tendon, increment);
                if (tendonResults != null)
                {
                    foreach (var tendonResult in tendonResults)
                    {
                        // Either item of a pair may be null. Each non-null item is kept on its own
                        // when its load case passes the filter.
                        if (tendonResult.Item1 != null)
                        {
                            if (lcs.Contains(tendonResult.Item1.StateAndCrossSection.LoadCase.CaseId))
                            {
                                result.Add(tendonResult.Item1);
                            }
                        }

                        if (tendonResult.Item2 != null)
                        {
                            if (lcs.Contains(tendonResult.Item2.StateAndCrossSection.LoadCase.CaseId))
                            {
                                result.Add(tendonResult.Item2);
                            }
                        }
                    }
                }
            }

            var mmvElement1Ds = new List<MinMaxTendonInput>();
            mmvElement1Ds.Add(new MinMaxTendonInput { Element1DValue = Element1DValue.CrackedState, lcValueComparer = TendonValueCalculator.PredicateMethods.ReadPositionValue, eps = 0.001 });
            // No bond ranges are built here, so the overload receives an empty tendon dictionary.
            return CollectMinMaxTendonValues(tendons, result, mmvElement1Ds, tendonDataDictionary);
        }

        /// <summary>
        /// Collects tendon strain data for the X and Y tension strain evaluations.
        /// </summary>
        private bool CollectDataValues(IEnumerable<ITendon2D> tendons)
        {
            var nonLinearResult = drdResult as IDRDResultNonLinear;
            if (nonLinearResult == null)
            {
                return false;
            } 
            
            var result = new List<DataElement1D>();
            var lcs = new HashSet<int>(_parent.BuildingModel.GetLcResultValues(drdResult.DR.DRDInput.LC).Where(x => x.Value != double.MaxValue).Select(x => x.Key));
            foreach (var tendon in tendons)
            {
                // Strain items carry their load case id directly, so they are filtered on
                // LoadCaseId rather than on a state and cross-section.
                var elements = nonLinearResult.GetTendonStrain(tendon)?.Where(x => lcs.Contains(x.LoadCaseId))?.ToList();
                if (elements != null)
                {
                    result.AddRange(elements);
                }
            }

            var mmvElement1Ds = new List<MinMaxTendonInput>();
            // These entries set dataElementComparer instead of lcValueComparer, matching the
            // DataElement1D items collected above.
            mmvElement1Ds.Add(new MinMaxTendonInput { Element1DValue = Element1DValue.StrainTensorTensionX, dataElementComparer = TendonValueCalculator.PredicateMethods.GetElementValueAt7, eps = 1e-6 });
            mmvElement1Ds.Add(new MinMaxTendonInput { Element1DValue = Element1DValue.StrainTensorTensionY, dataElementComparer = TendonValueCalculator.PredicateMethods.GetElementValueAt9, eps = 1e-6 });
            // The dictionary stays empty, as in the cracked-state collector.
            var tendonSlippages = new Dictionary<ITendon2D, TendonRangeSource>();
            return CollectMinMaxTendonValues(tendons, result, mmvElement1Ds, tendonSlippages);
        }
    }
}
