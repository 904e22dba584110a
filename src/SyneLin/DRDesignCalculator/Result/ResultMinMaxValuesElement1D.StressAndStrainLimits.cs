/*
 * Gathers reinforcement stress and strain results for the current increment and evaluates them
 * with FillMinMaxValues. Each method collects the result elements of every reinforcement and
 * leaves out those whose Index equals the key of the first critical increment flagged 1. It also
 * builds one ValueSelector per reinforcement, seeded with zero min and max. For nonlinear results
 * each ValueSelector's Details holds per-element min/max pairs. The stress check runs
 * FillMinMaxValues twice, once with the tension criteria and once with compression, and returns
 * true only if both passes succeed.
 */
using CI.Geometry2D;
using SyneLin.DRDesign;
using K2Solver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	internal partial class ResultMinMaxValuesElement1D
	{
		private bool CheckStressLimits(IEnumerable<IReinforcement> reinforcements)
		{			
			List<ResultElement1D> elements = new List<ResultElement1D>();
			IDictionary<IReinforcement, ValueSelector> tensionReinforcementMap = new Dictionary<IReinforcement, ValueSelector>();
			IDictionary<IReinforcement, ValueSelector> compressionReinforcementMap = new Dictionary<IReinforcement, ValueSelector>();
			bool isNonLinear = calculationResult is IDRDResultNonLinear;
			// First() throws InvalidOperationException when no CriticalIncrements entry has value
			// 1. The key it finds is compared against element Index to keep those elements out of
			// the shared list.
			int ElementIds = (calculationResult.GetDesignProperties().CriticalIncrements.Where((KeyValuePair<int, int> i) => (int)i.Value == 1).Select((KeyValuePair<int, int> i) => i.Key)).First();
			foreach (IReinforcement item in reinforcements)
			{
				IEnumerable<ResultElement1D> enumerable = calculationResult.GetReinforcementStress(item, increment);
				// A reinforcement with no stress results is skipped and gets no entry in either
				// map.
				if (enumerable == null)
				{
					continue;
				}
				// Only the filtered elements enter the shared list. The Details below are built
				// from the unfiltered sequence, so they may still contain the excluded element.
				elements.AddRange(from i in enumerable
					where i.Index != ElementIds
					select i);
				IDictionary<ResultElement1DBase, Tuple<double, double>> dictionary = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
				if (isNonLinear)
				{
					item.GetReinforcementStrain(calculationResult as IDRDResultNonLinear, out var allStrains3);
					foreach (ResultElement1D item2 in enumerable)
					{
						// Elements missing from the lookup, or already present, are skipped, so
						// each element keeps the first pair found for it.
						if (!allStrains3.TryGetValue(item2.GetIndexHash(), out var strain) || dictionary.ContainsKey(item2))
						{
							continue;
						}
						dictionary.Add(item2, new Tuple<double, double>(strain.MinStress, strain.MaxStress));
					}
				}
				// Dictionary.Add throws if the same reinforcement appears twice in reinforcements.
				// For linear results Details stays empty.
				tensionReinforcementMap.Add(item, new ValueSelector
				{
					MinValue = 0.0,
					MaxValue = 0.0,
					Details = dictionary
				});
				// A fresh dictionary is needed so the compression selector does not share the
				// tension selector's Details.
				dictionary = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
				if (isNonLinear)
				{
					item.GetReinforcementStress(calculationResult as IDRDResultNonLinear, out var allStresses3);
					foreach (ResultElement1D item3 in enumerable)
					{
						if (allStresses3.TryGetValue(item3.GetIndexHash(), out var stress2) && !dictionary.ContainsKey(item3))
						{
							dictionary.Add(item3, new Tuple<double, double>(stress2.MinStress, stress2.MaxStress));
						}
					}
				}
				compressionReinforcementMap.Add(item, new ValueSelector
				{
					MinValue = 0.0,
					MaxValue = 0.0,
					Details = dictionary
				});
			}
			List<Criterion> components = new List<Criterion>();
			components.Add(new Criterion
			{
				Kind = Element1DValue.MaxTensionStress,
				Selector = (double src, double dest) => src > dest,
				Tolerance = 0.001
			});
			components.Add(new Criterion
			{
				Kind = Element1DValue.MinTensionStress,
				Selector = (double src, double dest) => src < dest,
				Tolerance = 1E-05
			});
			// ToList builds a new upcast list for each call, so one pass cannot alter the list
			// seen by the other.
			bool flag = FillMinMaxValues(reinforcements, elements.ToList<ResultElement1DBase>(), components, tensionReinforcementMap);
			// The criteria list is reused, so the compression pass sees only the single criterion
			// added next.
			components.Clear();
			components.Add(new Criterion
			{
				Kind = Element1DValue.MaxCompressionStress,
				Selector = (double src, double dest) => src > dest,
				Tolerance = 1E-05
			});
			// FillMinMaxValues is evaluated before flag, so the compression pass always runs even
			// when the tension pass returned false.
			return FillMinMaxValues(reinforcements, elements.ToList<ResultElement1DBase>(), components, compressionReinforcementMap) && flag;
		}

		private bool CheckStrainLimits(IEnumerable<IReinforcement> reinforcements)
		{
			List<ResultElement1D> elements = new List<ResultElement1D>();
			IDictionary<IReinforcement, ValueSelector> strainsMinsMaxsMap = new Dictionary<IReinforcement, ValueSelector>();
			bool isPlastic = calculationResult is IDRDResultNonLinear;
			// This uses the same exclusion key as CheckStressLimits, and First() throws the same
			// way when no entry has value 1.
			int ElementIds = (calculationResult.GetDesignProperties().CriticalIncrements.Where((KeyValuePair<int, int> i) => (int)i.Value == 1).Select((KeyValuePair<int, int> i) => i.Key)).First();
			foreach (IReinforcement reinforcement in reinforcements)
			{
				IEnumerable<ResultElement1D> reinforcementStrain = calculationResult.GetReinforcementStrain(reinforcement, increment);
				// A reinforcement with no strain results gets no ValueSelector.
				if (reinforcementStrain == null)
				{
					continue;
				}
				elements.AddRange(from i in reinforcementStrain
					where i.Index != ElementIds
					select i);
				IDictionary<ResultElement1DBase, Tuple<double, double>> dictionary = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
				if (isPlastic)
				{
					reinforcement.GetReinforcementStrain(calculationResult as IDRDResultNonLinear, out var allStrains2);
					foreach (ResultElement1D item in reinforcementStrain)
					{
						// Details keep the first min/max strain pair per element and ignore
						// elements absent from the lookup.
						if (allStrains2.TryGetValue(item.GetIndexHash(), out var strain2) && !dictionary.ContainsKey(item))
						{
							dictionary.Add(item, new Tuple<double, double>(strain2.MinStrain, strain2.MaxStrain));
						}
					}
				}
				strainsMinsMaxsMap.Add(reinforcement, new ValueSelector
				{
					MinValue = 0.0,
					MaxValue = 0.0,
					Details = dictionary
				});
			}
			List<Criterion> components = new List<Criterion>
			{
				new Criterion
				{
					// Min strain uses a tolerance of 1E-08, three orders tighter than max strain's
					// 1E-05.
					Kind = Element1DValue.MinStrain,
					Selector = (double src, double dest) => src < dest,
					Tolerance = 1E-08
				},
				new Criterion
				{
					Kind = Element1DValue.MaxStrain,
					Selector = (double src, double dest) => src > dest,
					Tolerance = 1E-05
				}
			};
			// Unlike the stress check, strains are evaluated in a single pass with both criteria.
			return FillMinMaxValues(reinforcements, elements.ToList<ResultElement1DBase>(), components, strainsMinsMaxsMap);
		}
	}
}
