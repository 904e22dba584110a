/*
 * Gathers per-tendon 1D result points at the current increment and, for nonlinear results,
 * per-point minimum/maximum ranges, then hands them to CollectMinMaxTendonValues to produce
 * min/max tendon results. Both methods share drdResult and increment from the rest of the partial
 * class and keep only points whose position read succeeded. The stress method makes two collection
 * calls, one for force and stress with the stress ranges and one for creep with the creep ranges,
 * and combines their flags. The strain method makes a single call covering strain and shrinkage
 * with the strain ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
  /// <summary>
  /// Class encapsulates values needed for generation of minimal and maximal values of tendon results in 1D
  /// </summary>
  internal partial class ResultMinMaxTendonValuesElement1D
  {
    /// <summary>
    /// Collects minimal and maximal tendon stresses at given increment
    /// </summary>
    /// <param name="tendons">Set of tendons</param>
    /// <returns>Combined result of the collection</returns>
    private bool CollectMinMaxStresses(IEnumerable<ITendon2D> tendons)
    {      
      List<ResultElement1D> resultData = new List<ResultElement1D>();
      var dict               = new Dictionary<ITendon2D, TendonRangeSource>(); // dictionary for minimal and maximal stress values for each tendon
      var creepDict          = new Dictionary<ITendon2D, TendonRangeSource>(); // dictionary for minimal and maximal creep values for each tendon
      
      bool isNonLinear = drdResult is IDRDResultNonLinear;

      // Keys whose read status is negative are excluded, so if position 5 maps to -1, every point
      // with GlobalPosition 5 is left out of resultData.
      var checkItem = new HashSet<int>(drdResult.IdObjectDataReadResult.Where(q => q.Value >= 0).Select(q => q.Key)); //getting all result positions which have reading succeeded

      foreach (var tendon in tendons)
      {
        var res = drdResult.GetResultElement1D(tendon, increment);

        // A tendon without results gets no entry in dict or creepDict.
        if (res == null) continue;
        // Only points with a successful read go into resultData, while the range loops below walk
        // every point in res.
        resultData.AddRange(res.Where(x => checkItem.Contains(Convert.ToInt32(x.GlobalPosition))));

        var forceData = new Dictionary<ResultElement1DBase, Tuple<double, double>>();

        //stress
        if (isNonLinear)
        {
          // For linear results this block is skipped, so the tendon is stored with an empty range
          // dictionary.
          tendon.GetResultTendonStrainStress(drdResult as IDRDResultNonLinear, out var tmpRes);
          foreach (var item in res)
          {
            if (tmpRes.TryGetValue(Convert.ToInt32(item.GlobalPosition), out MinMaxStrainStress val))
            {
              // If the same point appears twice in res, its first range is kept.
              if (!forceData.ContainsKey(item))
              {
                forceData.Add(item, new Tuple<double, double>(val.MinStress, val.MaxStress));
              }
            }
          }
        }

        // minValue and maxValue start at zero; the per-point ranges carry the actual minimum and
        // maximum stresses.
        dict[tendon] = new TendonRangeSource { minValue = 0, maxValue = 0, minMaxforceValues = forceData };
        // A new dictionary is needed because the previous one is now owned by dict; reusing it
        // would mix creep ranges into the stress entries.
        forceData = new Dictionary<ResultElement1DBase, Tuple<double, double>>();

        //creep
        if (isNonLinear)
        {
          // Creep ranges come back in the MinStress and MaxStress fields of each entry.
          tendon.GetResultTendonCreep(drdResult as IDRDResultNonLinear, out var tmpRes);
          foreach (var item in res)
          {
            if (tmpRes.TryGetValue(Convert.ToInt32(item.GlobalPosition), out var val))
            {
              if (!forceData.ContainsKey(item))
              {                
                forceData.Add(item, new Tuple<double, double>(val.MinStress, val.MaxStress));
              }
            }
          }
        }

        creepDict[tendon] = new TendonRangeSource { minValue = 0, maxValue = 0, minMaxforceValues = forceData };
      }

      var dataResult = new List<MinMaxTendonInput>();

      // valueDivisor picks the larger magnitude of the range, e.g. min -3 and max 2 give 3; eps is
      // chosen per value kind.
      dataResult.Add(new MinMaxTendonInput() { elementValue = Element1DValue.Force, eps = 0.001, valueDivisor = (d) => Math.Max(Math.Abs(d.minValue), Math.Abs(d.maxValue)) });
      dataResult.Add(new MinMaxTendonInput() { elementValue = Element1DValue.Stress, eps = 1e-05, valueDivisor = (d) => Math.Max(Math.Abs(d.minValue), Math.Abs(d.maxValue)) });

      bool res1 = CollectMinMaxTendonValues(tendons, resultData.ToList<ResultElement1DBase>(), dataResult, dict);
      // Cleared so the creep call below sees only the creep input and not force or stress.
      dataResult.Clear();
      dataResult.Add(new MinMaxTendonInput() { elementValue = Element1DValue.Creep, eps = 1e-05, valueDivisor = (d) => Math.Max(Math.Abs(d.minValue), Math.Abs(d.maxValue)) });
      bool res2 = CollectMinMaxTendonValues(tendons, resultData.ToList<ResultElement1DBase>(), dataResult, creepDict);

      // The non-short-circuit & is true only when both collections succeeded; both calls have
      // already run at this point.
      return res2 & res1;
    }

    /// <summary>
    /// Collects minimal and maximal tendon strains at given increment
    /// </summary>
    /// <param name="tendons">Set of tendons</param>
    /// <returns>Result of the collection</returns>
    private bool CollectMinMaxStrains(IEnumerable<ITendon2D> tendons)
    {
      List<ResultElement1D> resultData = new List<ResultElement1D>();
      var dict = new Dictionary<ITendon2D, TendonRangeSource>(); // dictionary for minimal and maximal strain values for each tendon
      
      bool isNonLinear = drdResult is IDRDResultNonLinear;

      var checkItem = new HashSet<int>(drdResult.IdObjectDataReadResult.Where(q => q.Value >= 0).Select(q => q.Key)); //getting all result positions which have reading succeeded

      foreach (var tendon in tendons)
      {
        // Uses the strain/stress result accessor rather than GetResultElement1D used for stresses.
        var res = drdResult.GetResultElement1DStrainStress(tendon, increment);

        if (res == null) continue;
        resultData.AddRange(res.Where(x => checkItem.Contains(Convert.ToInt32(x.GlobalPosition))));

        var forceData = new Dictionary<ResultElement1DBase, Tuple<double, double>>();

        //strain
        if (isNonLinear)
        {
          tendon.GetResultTendonStrainStress(drdResult as IDRDResultNonLinear, out var tmpRes);
          foreach (var item in res)
          {
            if (tmpRes.TryGetValue(Convert.ToInt32(item.GlobalPosition), out MinMaxStrainStress val))
            {
              if (!forceData.ContainsKey(item))
              {
                // Stores the strain bounds, not the stress bounds, from the same
                // MinMaxStrainStress entry.
                forceData.Add(item, new Tuple<double, double>(val.MinStrain, val.MaxStrain));
              }
            }
          }
        }

        dict[tendon] = new TendonRangeSource { minValue = 0, maxValue = 0, minMaxforceValues = forceData };
      }

      var dataResult = new List<MinMaxTendonInput>();

      dataResult.Add(new MinMaxTendonInput() { elementValue = Element1DValue.Strain, eps = 1e-08, valueDivisor = (d) => Math.Max(Math.Abs(d.minValue), Math.Abs(d.maxValue)) });
      // Shrinkage is collected from the same strain-range dictionary as strain, only with a
      // different eps.
      dataResult.Add(new MinMaxTendonInput() { elementValue = Element1DValue.Shrinkage, eps = 1e-05, valueDivisor = (d) => Math.Max(Math.Abs(d.minValue), Math.Abs(d.maxValue)) });

      return CollectMinMaxTendonValues(tendons, resultData.ToList<ResultElement1DBase>(), dataResult, dict);
    }
  }
}
