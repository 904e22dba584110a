/*
 * Assembles, for one min/max entry of a 1D element, a table of result values keyed by
 * Element1DValue and returns it wrapped with that entry in an Element1DValues. Each section reads
 * combined or built results for the entry's reinforcement index and position, preferring the
 * Normal-role position and otherwise taking the first one. When the instance is a
 * DRDResultNonLinear, sections also add ranges made with MMRange.Create from the combination's
 * steel and tendon results and from bond and tension-stiffening data. Sections are independent: a
 * section that finds no result only leaves out its own keys.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesign.Model;
using SyneLin.DRDesign.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Reads stress, strain, web, member tension, member strain and internal-force results in
        /// that order, then tension-stiffening data, adding each value found under its own key.
        /// </summary>
        protected Element1DValues GetElement1DValues(MinMaxValue1D minMaxValue)
        {
            // Each key is added at most once per call, so Dictionary.Add never meets a duplicate
            // here.
            var values = new Dictionary<Element1DValue, double>();

            // Stress results
            ResultElement1DBase re1DBase = GetCombinedResults(minMaxValue.ReinforcementResultIndex, StressReader1D, StressReader2D, minMaxValue.PositionIndex).FirstOrDefault();
            // Also reassigned by the member tension stress section further down.
            ResultElement1DPosition re1DStress = null;
            if (re1DBase != null)
            {
                re1DStress = re1DBase.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                // Without a Normal-role position, the first position listed is used instead.
                if (re1DStress == null) re1DStress = re1DBase.ResultPositions.FirstOrDefault(); // in the case we do not have summary results

                // Only the first result component at the chosen position is stored.
                values.Add(Element1DValue.concreteCompressiveStress, re1DStress.Results[0]);

                if (this is DRDResultNonLinear)
                {
                    DRDResultNonLinear drdResult = this as DRDResultNonLinear;

                    // The steel results come back keyed by reinforcement index; TryGetValue skips
                    // the key when this entry's index has no steel result.
                    minMaxValue.Combination.GetSteelResult(drdResult, out IDictionary<int, MinMaxStrainStress> dTopSteel);
                    if (dTopSteel.TryGetValue(minMaxValue.ReinforcementResultIndex, out MinMaxStrainStress mmTopSteelStress))
                    {
                        // The concrete stress value is passed to MMRange.Create together with the
                        // steel's minimum and maximum stress.
                        values.Add(Element1DValue.topSteelTensionStress, MMRange.Create(re1DStress.Results[0], mmTopSteelStress.MinStress, mmTopSteelStress.MaxStress));
                    }

                    // Bottom steel results are looked up the same way as the top steel results,
                    // under their own key.
                    minMaxValue.Combination.GetBottomSteelResult(drdResult, out IDictionary<int, MinMaxStrainStress> dBottomSteel);
                    if (dBottomSteel.TryGetValue(minMaxValue.ReinforcementResultIndex, out MinMaxStrainStress mmBottomSteelStress))
                    {
                        values.Add(Element1DValue.bottomSteelTensionStress, MMRange.Create(re1DStress.Results[0], mmBottomSteelStress.MinStress, mmBottomSteelStress.MaxStress));
                    }
                }
            }

            // Strain
            re1DBase = GetCombinedResults(minMaxValue.ReinforcementResultIndex, StrainReader1D, StrainReader2D, minMaxValue.PositionIndex).FirstOrDefault();
            ResultElement1DPosition re1DStrain = null;
            if (re1DBase != null)
            {
                re1DStrain = re1DBase.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                if (re1DStrain == null) re1DStrain = re1DBase.ResultPositions.FirstOrDefault(); // in the case we do not have summary results

                values.Add(Element1DValue.concreteCompressiveStrain, re1DStrain.Results[0]);

                if (this is DRDResultNonLinear)
                {
                    DRDResultNonLinear drdResult = this as DRDResultNonLinear;

                    // The same steel dictionary as the stress section is read, this time for its
                    // strain bounds; there is no bottom steel strain counterpart.
                    minMaxValue.Combination.GetSteelResult(drdResult, out IDictionary<int, MinMaxStrainStress> dTopSteel);
                    if (dTopSteel.TryGetValue(minMaxValue.ReinforcementResultIndex, out MinMaxStrainStress mmTopSteelStrain))
                    {
                        values.Add(Element1DValue.topSteelTensionStrain, MMRange.Create(re1DStrain.Results[0], mmTopSteelStrain.MinStrain, mmTopSteelStrain.MaxStrain));
                    }
                }
            }

            // plate crack typed web
            re1DBase = GetCombinedResults(minMaxValue.ReinforcementResultIndex, ForceReader1D, StressReader2D, minMaxValue.PositionIndex).FirstOrDefault();
            // This section pairs the 1D force reader with the 2D stress reader, unlike the two
            // sections above.
            ResultElement1DPosition re1DWeb = null;
            if (re1DBase != null)
            {
                re1DWeb = re1DBase.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                if (re1DWeb == null) re1DWeb = re1DBase.ResultPositions.FirstOrDefault();

                values.Add(Element1DValue.plateCrack, re1DWeb.Results[0]);

                if (this is DRDResultNonLinear)
                {
                    DRDResultNonLinear drdResult = this as DRDResultNonLinear;

                    // Tendon results map a reinforcement index to a (min, max) pair; the
                    // dictionary may be null, which the code checks before use.
                    IDictionary<int, Tuple<double, double>> dTendon = drdResult.GetTendonStrain(minMaxValue.Combination, minMaxValue.PositionIndex);
                    minMaxValue.Combination.GetSteelResult(drdResult, out IDictionary<int, MinMaxStrainStress> dSteel);
                    if (dSteel.TryGetValue(minMaxValue.ReinforcementResultIndex, out MinMaxStrainStress mmSteelStress))
                    {
                        // Steel stresses are scaled by the combination's ResultFactor. Example:
                        // factor 1.5 with steel min -100 and max 200 gives -150 and 300.
                        double valMin = minMaxValue.Combination.ResultFactor * mmSteelStress.MinStress;
                        double valMax = minMaxValue.Combination.ResultFactor * mmSteelStress.MaxStress;

                        if (dTendon != null)
                        {
                            if (dTendon.ContainsKey(minMaxValue.ReinforcementResultIndex))
                            {
                                Tuple<double, double> t = dTendon[minMaxValue.ReinforcementResultIndex];
                                // Tendon values can only widen the range. With tendon (-200, 250),
                                // the range above becomes -200 and 300.
                                valMin = Math.Min(valMin, t.Item1);
                                valMax = Math.Max(valMax, t.Item2);
                            }
                        }

                        values.Add(Element1DValue.plateTyedCraclStrain, MMRange.Create(re1DWeb.Results[0], valMin, valMax));
                        // A negative web result selects the lower bound and any other value
                        // selects the upper bound. For example, -0.3 selects valMin.
                        values.Add(Element1DValue.plateTyedCraclStress, re1DWeb.Results[0] < 0 ? valMin : valMax);
                    }
                }
            }

            // Check if there is memberer tension
            List<Tuple<int, int>> indexes = new List<Tuple<int, int>> { Tuple.Create(0, 0) }; // only for tension
            // A single index pair (0, 0) is passed, and only the 2D stress reader is used for the
            // member result.
            re1DBase = BuildElementResults(minMaxValue.ReinforcementResultIndex, StressReader2D, ResultElement1DReader.ResultType.Stresses, indexes, minMaxValue.PositionIndex).FirstOrDefault();
            if (re1DBase != null)
            {
                re1DStress = re1DBase.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                if (re1DStress == null) re1DStress = re1DBase.ResultPositions.FirstOrDefault();

                values.Add(Element1DValue.memberTensionStress, re1DStress.Results[0]);

                if (this is DRDResultNonLinear)
                {
                    // The concrete elastic modulus converts the bond limit slip into the term used
                    // in the bond stress formula below.
                    double concreteElasticModulus = (this as DRDResultNonLinear).GetData().MaterialInfo.BetonElasticModulus;

                    DataElement1D data = GetDataElements(minMaxValue.ReinforcementResultIndex, BondData1DReader).FirstOrDefault();
                    if (data != null)
                    {
                        DataBondElement1D dataBond = data as DataBondElement1D;
                        // Example: BondStrength 5, BondSlip 0.5, MaximumBondStress 4,
                        // BondLimitSlip 30000 and modulus 30000 give |5 + 0.5·4·1 − 4| = 3, so the
                        // range is (-3, 3).
                        double maxBondStress = Math.Abs(dataBond.BondStrength + dataBond.BondSlip * dataBond.MaximumBondStress * (dataBond.BondLimitSlip / concreteElasticModulus) - dataBond.MaximumBondStress);

                        values.Add(Element1DValue.memberBondStress, MMRange.Create(re1DStress.Results[0], -maxBondStress, maxBondStress));
                    }
                }
            }

            // The member strain is read at index pair (5, 0) from the 2D strain reader with the
            // Strains result type.
            indexes = new List<Tuple<int, int>> { Tuple.Create(5, 0) };
            re1DBase = BuildElementResults(minMaxValue.ReinforcementResultIndex, StrainReader2D, ResultElement1DReader.ResultType.Strains, indexes, minMaxValue.PositionIndex).FirstOrDefault();
            if (re1DBase != null)
            {
                re1DStrain = re1DBase.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                if (re1DStrain == null) re1DStrain = re1DBase.ResultPositions.FirstOrDefault();

                values.Add(Element1DValue.memberTensionStrain, re1DStrain.Results[0]);
                if (this is DRDResultNonLinear)
                {
                    DataElement1D data = GetDataElements(minMaxValue.ReinforcementResultIndex, BondData1DReader).FirstOrDefault();
                    if (data != null)
                    {
                        // The absolute BondLimitSlip is used directly as a symmetric strain bound
                        // around the member strain.
                        float reachedStrain = Math.Abs((data as DataBondElement1D).BondLimitSlip);
                        values.Add(Element1DValue.memberStiffeningTensionStrain, MMRange.Create(re1DStrain.Results[0], -reachedStrain, reachedStrain));
                    }
                }
            }

            indexes = new List<Tuple<int, int>> { Tuple.Create(0, 0) };
            // This returns pairs of results. Only the first pair is used: its first item is tried
            // first and its second item as a fallback.
            IList<Tuple<ResultElement1DBase, ResultElement1DBase>> re1DInternalForces = BuildElementPairs(minMaxValue.ReinforcementResultIndex, ForceReader1D, ResultElement1DReader.ResultType.InternalForces, indexes, minMaxValue.PositionIndex);
            if (re1DInternalForces != null)
            {
                Tuple<ResultElement1DBase, ResultElement1DBase> re1DInternalForce = re1DInternalForces.FirstOrDefault();
                if (re1DInternalForce != null)
                {
                    ResultElement1DPosition re1DForce = null;
                    if (re1DInternalForce.Item1 != null)
                    {
                        // Only a Normal-role position is accepted here, with no fallback to the
                        // first position.
                        re1DForce = re1DInternalForce.Item1.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                    }

                    if (re1DForce == null && re1DInternalForce.Item2 != null)
                    {
                        re1DForce = re1DInternalForce.Item2.ResultPositions.FirstOrDefault(r => r.ResultRole == ResultRole.Normal);
                    }

                    if (re1DForce != null)
                    {
                        // The first component of the internal-force result is stored.
                        values.Add(Element1DValue.memberCrackTensionStrain, re1DForce.Results[0]);
                    }
                }
            }

            // Tension-stiffening data is read whether or not any earlier section found results.
            if (this is DRDResultNonLinear)
            {
                DataElement1D data = GetDataElements(minMaxValue.ReinforcementResultIndex, TensionStiffeningData1DReader).FirstOrDefault();
                if (data != null)
                {
                    DataTensionStiffeningElement1D dataStiff = data as DataTensionStiffeningElement1D;
                    values.Add(Element1DValue.memberCrackPrecision, dataStiff.EpsilonSrES);
                }
            }

            // Only the keys collected above are present; any absent key means its source data was
            // not found.
            return new Element1DValues(minMaxValue, values);
        }
    }
}
