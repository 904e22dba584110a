/*
 * Computes and caches extreme 1D result values per value kind and reduces them to a most-negative
 * and most-positive pair. Each GetMinMaxValues overload checks the calculation result, lets
 * IsElementSupported dispatch any kind not yet cached to a helper that receives the model's
 * reinforcements, and then reads elementValues filtered by reinforcement or tendon IDs.
 * CombineMinMaxValues applies the same reduction to several earlier results without touching
 * instance state. AssignReinforcements swaps in a new calculation result and refreshes every
 * cached value from its matching reinforcement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
  [Serializable]
  internal partial class ResultMinMaxValuesElement1D
  {
    /// <summary>
    /// The calculation result.
    /// </summary>
    [NonSerialized] private DRDResult calculationResult;

    /// <summary>
    /// Increment of value.
    /// </summary>
    private int increment;

    /// <summary>
    /// Values of the elements.
    /// </summary>
    private IDictionary<Element1DValue, IDictionary<int, IList<MinMaxValue1D>>> elementValues;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResultMinMaxValuesElement1D"/> class.
    /// </summary>
    /// <param name="calculationResult">The calculation result.</param>
    /// <param name="increment">Increment as a natural number.</param>
    public ResultMinMaxValuesElement1D(DRDResult calculationResult, int increment)
    {
      // The result field is [NonSerialized], so it is not stored with the object;
      // AssignReinforcements is the method that sets it again.
      this.calculationResult = calculationResult;
      this.increment = increment;
      // Each value kind maps to int-keyed lists of values; the GetMinMaxValues overloads pick
      // entries from each list by DirectionFlag.
      this.elementValues = new Dictionary<Element1DValue, IDictionary<int, IList<MinMaxValue1D>>>();
    }

    /// <summary>
    /// Returns min max value for current result. Based on element ID. Connection between reinforcements, tendons and loading can be set.
    /// </summary>
    /// <param name="element1DValue">The <see cref="Element1DValue"/> type to identify value.</param>
    /// <param name="reinforcements">Used to connect the min max value with reinforcement. By reinforcement ID.</param>
    /// <returns>Value on the user's specifications as <see cref="IEnumerable{MinMaxValue1D}"/>.</returns>
    public IEnumerable<MinMaxValue1D> GetMinMaxValues(Element1DValue element1DValue, IEnumerable<IReinforcement> reinforcements)
    {
      // An invalid result gives null, not an empty list, so callers must tell the two apart.
      if (!DRDResult.IsValid(this.calculationResult))
        return null;

      var result = new List<MinMaxValue1D>();
      // The bool from IsElementSupported is discarded; only the TryGetValue below decides whether
      // anything is read, and a kind with no entry gives an empty list.
      if (!this.elementValues.ContainsKey(element1DValue))
        this.IsElementSupported(element1DValue);

      if (this.elementValues.TryGetValue(element1DValue, out var values))
      {
        // A null reinforcements argument leaves reinForceIds null and lets every entry pass; an
        // empty collection gives an empty ID list, so no entry passes and the result is empty.
        var reinForceIds = reinforcements?.Select(r => r.ID).ToList();
        MinMaxValue1D minValue = null;
        MinMaxValue1D maxValue = null;
        // An entry is kept when any of its values has a listed ID, and then its flagged values are
        // read whatever their own IDs are.
        var q = values.Where(v => v.Value.Any(i => reinForceIds == null || reinForceIds.Contains(i.ReinforcementID))).GetEnumerator();
        try
        {
          while (q.MoveNext())
          {
            var pair = q.Current;
            var rmax = pair.Value.FirstOrDefault(i => CompareUtil.EQ(i.DirectionFlag, (int) DirectionFlag.Nx));
            var rmin = pair.Value.FirstOrDefault(i => CompareUtil.EQ(i.DirectionFlag, (int) DirectionFlag.Ns));

            // minValue ends as the largest Nx value: a candidate replaces it only when larger by
            // more than 1e-10, so with 5 then 8 it holds 8, while a near-tie keeps the earlier
            // entry.
            if (minValue == null)
            {
              minValue = rmax;
            }
            else if (rmax.Value - minValue.Value > 1e-10)
            {
              minValue = rmax;
            }

            // maxValue ends as the smallest Ns value, with the same 1e-10 margin: with -3 then -7
            // it holds -7.
            if (maxValue == null)
            {
              maxValue = rmin;
            }
            else if (maxValue.Value - rmin.Value > 1e-10)
            {
              maxValue = rmin;
            }
          }
        }
        finally
        {
          if (q != null)
          {
            q.Dispose();
          }
        }

        // Signs are adjusted only when the two picks differ: a positive maxValue is replaced by
        // its Negative() marked Min, and a negative minValue by its Negative() marked Max. With
        // the picks -7 and 8 nothing changes.
        if (minValue != maxValue)
        {
          if (maxValue != null)
          {
            if (Math.Sign(maxValue.Value) > 0)
            {
              maxValue = maxValue.Negative();
              maxValue.SetDirection(MinMax.Min);
            }
          }

          if (minValue != null)
          {
            if (Math.Sign(minValue.Value) < 0)
            {
              minValue = minValue.Negative();
              minValue.SetDirection(MinMax.Max);
            }
          }
        }

        // maxValue goes first; when both picks are the same object it is added once, giving a
        // single-item list.
        if (maxValue != null)
          result.Add(maxValue);
        if (maxValue != minValue && minValue != null)
          result.Add(minValue);
      }

      return result;
    }

    /// <summary>
    /// Returns min max value for current result. Based on elementID. Connection between reinforcements, tendons and loading can be set.
    /// </summary>
    /// <param name="element1DValue">The <see cref="Element1DValue"/> type to identify value.</param>
    /// <param name="tendons">Used to connect the min max value with tendons.</param>
    /// <returns>Value on the user specifications as <see cref="IEnumerable{MinMaxValue1D}"/>.</returns>
    public IEnumerable<MinMaxValue1D> GetMinMaxValues(Element1DValue element1DValue, IEnumerable<ITendon2D> tendons)
    {
      if (!DRDResult.IsValid(this.calculationResult))
        return null;

      var result = new List<MinMaxValue1D>();
      if (!this.elementValues.ContainsKey(element1DValue))
        this.IsElementSupported(element1DValue);

      if (this.elementValues.TryGetValue(element1DValue, out var values))
      {
        // Tendon IDs are matched against the ReinforcementID of the stored values; a null tendons
        // argument disables the filter.
        var reinForceIds = tendons?.Select(t => t.ID).ToList();
        MinMaxValue1D minValue = null;
        MinMaxValue1D maxValue = null;
        var q = values.Where(v => v.Value.Any(i => reinForceIds == null || reinForceIds.Contains(i.ReinforcementID))).GetEnumerator();
        try
        {
          while (q.MoveNext())
          {
            var pair = q.Current;
            // Same reduction as the reinforcement overload, with Tendon0 in place of Nx and
            // Tendon1 in place of Ns.
            var rmax = pair.Value.FirstOrDefault(i => CompareUtil.EQ(i.DirectionFlag, (int) DirectionFlag.Tendon0));
            var rmin = pair.Value.FirstOrDefault(i => CompareUtil.EQ(i.DirectionFlag, (int) DirectionFlag.Tendon1));

            if (minValue == null)
            {
              minValue = rmax;
            }
            else if (rmax.Value - minValue.Value > 1e-10)
            {
              minValue = rmax;
            }

            if (maxValue == null)
            {
              maxValue = rmin;
            }
            else if (maxValue.Value - rmin.Value > 1e-10)
            {
              maxValue = rmin;
            }
          }
        }
        finally
        {
          if (q != null)
          {
            q.Dispose();
          }
        }

        if (minValue != maxValue)
        {
          if (maxValue != null)
          {
            if (Math.Sign(maxValue.Value) > 0)
            {
              maxValue = maxValue.Negative();
              maxValue.SetDirection(MinMax.Min);
            }
          }

          if (minValue != null)
          {
            if (Math.Sign(minValue.Value) < 0)
            {
              minValue = minValue.Negative();
              minValue.SetDirection(MinMax.Max);
            }
          }
        }

        if (maxValue != null)
          result.Add(maxValue);
        if (maxValue != minValue && minValue != null)
          result.Add(minValue);
      }

      return result;
    }

    /// <summary>
    /// Returns min max value for current result.
    /// </summary>
    /// <param name="list">The list of min max values.</param>
    /// <returns>Value on the user specifications as <see cref="IEnumerable{MinMaxValue1D}"/>.</returns>
    public static IEnumerable<MinMaxValue1D> CombineMinMaxValues(IList<IEnumerable<MinMaxValue1D>> list)
    {
      // minValue collects the largest non-negative value and maxValue the most negative one across
      // every sequence in the list.
      MinMaxValue1D minValue = null;
      MinMaxValue1D maxValue = null;
      var e = list.GetEnumerator();
      try
      {
        while (e.MoveNext())
        {
          var values = e.Current;
          // Zero counts as positive, and each inner sequence is enumerated twice, once for each
          // sign filter.
          var pos = values.Where(v => Math.Sign(v.Value) >= 0);
          var neg = values.Where(v => Math.Sign(v.Value) < 0);

          var p = pos.GetEnumerator();
          try
          {
            while (p.MoveNext())
            {
              var pair = p.Current;
              var rmax = pair;

              // A candidate replaces minValue only when larger by more than 1e-10, so for
              // near-equal values the first one seen stays.
              if (minValue == null)
              {
                minValue = rmax;
              }
              else if (rmax.Value - minValue.Value > 1e-10)
              {
                minValue = rmax;
              }
            }
          }
          finally
          {
            if (p != null)
            {
              p.Dispose();
            }
          }

          p = neg.GetEnumerator();
          try
          {
            while (p.MoveNext())
            {
              var pair = p.Current;
              var rmax = pair;
              // A candidate replaces maxValue only when smaller by more than 1e-10.
              if (maxValue == null)
              {
                maxValue = rmax;
              }
              else if (maxValue.Value - rmax.Value > 1e-10)
              {
                maxValue = rmax;
              }
            }
          }
          finally
          {
            if (p != null)
            {
              p.Dispose();
            }
          }
        }
      }
      finally
      {
        if (e != null)
        {
          e.Dispose();
        }
      }

      // Example: [[-3, 4], [-5, 2]] gives maxValue -5 and minValue 4, so the result is [-5, 4].
      // Only non-negative inputs, e.g. [[1, 3]], give just [3]; an empty list or empty sequences
      // give an empty list.
      if (maxValue != minValue)
      {
        if (maxValue != null)
        {
          if (Math.Sign(maxValue.Value) > 0)
          {
            maxValue = maxValue.Negative();
            maxValue.SetDirection(MinMax.Min);
          }
        }

        if (minValue != null)
        {
          if (Math.Sign(minValue.Value) < 0)
          {
            minValue = minValue.Negative();
            minValue.SetDirection(MinMax.Max);
          }
        }
      }

      var result = new List<MinMaxValue1D>();
      if (maxValue != null)
        result.Add(maxValue);
      if (maxValue != minValue && minValue != null)
        result.Add(minValue);

       return result;
    }

    /// <summary>
    /// Update Min Max values in this class with new <see cref="DRDResult"/> object.
    /// </summary>
    /// <param name="calculationResult">The new <see cref="DRDResult"/>.</param>
    public void AssignReinforcements(DRDResult calculationResult = null)
    {
      // A null argument returns at once and keeps the previous result and all cached values.
      if (calculationResult == null)
        return;

      this.calculationResult = calculationResult;

      var reinforcements = this.GetReinforcements();
      // Found reinforcements are cached by ID so each is searched for once; an ID with no match is
      // not cached and is searched again each time it appears.
      IDictionary<int, IReinforcement> reinforcementLeft = new Dictionary<int, IReinforcement>();
      foreach (var values in this.elementValues.Values)
      {
        foreach (var minMaxValues in values.Values)
        {
          foreach (var minMaxValue1D in minMaxValues)
          {
            if (!reinforcementLeft.TryGetValue(minMaxValue1D.ReinforcementID, out var reinforcement))
            {
              // This search needs a non-null list, so while values are cached the design must be a
              // 2D or 3D model; the LINQ call throws on a null sequence.
              reinforcement = reinforcements.FirstOrDefault(r => r.ID == minMaxValue1D.ReinforcementID);
              if (reinforcement != null)
              {
                reinforcementLeft[minMaxValue1D.ReinforcementID] = reinforcement;
              }
            }

            if (reinforcement != null)
            {
              // Values are refreshed in place, so every list in elementValues sees the update;
              // values with no matching reinforcement keep their old data.
              minMaxValue1D.Update(reinforcement);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns whether the value type is available for the current reinforcements.
    /// </summary>
    /// <param name="element1DValue">The <see cref="Element1DValue"/> type to identify value.</param>
    /// <returns>True if the value is available.</returns>
    private bool IsElementSupported(Element1DValue element1DValue)
    {
      // Value kinds are grouped by the helper that handles them, and each case fetches a fresh
      // reinforcement list from the current result.
      switch (element1DValue)
      {
        case Element1DValue.Nxs_Nf:
        case Element1DValue.Nf_quasi_permanent_load:
          return this.CheckStressLimits(this.GetReinforcements());
        case Element1DValue.Nx_max:
        case Element1DValue.Nx_min:
          return this.CheckStrainLimits(this.GetReinforcements());
        case Element1DValue.t_max:
        case Element1DValue.t_min:
        case Element1DValue.tau_Rdc_cs_tends:
          return this.CalculateMinMaxValues(this.GetReinforcements());
        case Element1DValue.s_tau_sigma_Rd:
        case Element1DValue.w_tau_sigma_Rd:
          return this.CalculateBondMinMaxValues(this.GetReinforcements());
        case Element1DValue.s_sigma_sigma_Rd:
        case Element1DValue.w_sigma_sigma_Rd:
          return this.TryGetMinMaxValues(this.GetReinforcements());
        case Element1DValue.sigma_tau_sigma_Rd:
          return this.TryGetLinkedMinMaxValues(this.GetReinforcements());
        case Element1DValue.w_tends_Nx:
        case Element1DValue.w_tend_sh2:
          return this.TryGetDataMinMaxValues(this.GetReinforcements());
        default:
          // A kind not listed returns false without calling any helper, so no entry is added for
          // it.
          return false;
      }
    }

    /// <summary>
    /// Returns <see cref="IReinforcement"/> objects from reinforced elements or model.
    /// </summary>
    /// <returns>An enumerator that can be used to iterate through the collection.</returns>
    private IEnumerable<IReinforcement> GetReinforcements()
    {
      // The 2D model is checked first, and ToList copies the dictionary values into a new list; a
      // design of neither model type gives null.
      if (this.calculationResult.DRDesign is IDRModel2D reinforcedModel2D)
        return reinforcedModel2D.ReinforcementDictionary.Values.ToList();
      if (this.calculationResult.DRDesign is IDRModel3D reinforcedModel3D)
        return reinforcedModel3D.ReinforcementDictionary.Values.ToList();
      return null;
    }
  }
}
