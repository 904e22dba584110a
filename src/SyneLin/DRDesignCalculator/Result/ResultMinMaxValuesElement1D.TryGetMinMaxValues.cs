/*
 * Three methods gather 1D results or data for a set of reinforcements from a non-linear
 * calculation result and pass them to FillMinMaxValues. Each method keeps only members whose
 * GetMemberIncrement value is above zero. Each builds a list of criteria that say which value to
 * read and with what tolerance. Each returns false without calling FillMinMaxValues when
 * calculationResult is not an IDRDResultNonLinear, and otherwise returns what FillMinMaxValues
 * returns. The methods differ in their source: paired results, plain results with per-element bond
 * bounds, or raw data entries.
 */
using MathNet.Numerics;
using System;
using System.Collections.Generic;
using System.Linq;
using Force = SyneLin.DRDesign.Element1DValue;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	internal partial class ResultMinMaxValuesElement1D 
	{
		/// <summary>
		/// Takes both results of every pair for this.increment, skipping null items and members not
		/// in forceIds, and asks only for reinforcement stress extremes at tolerance 0.001; the
		/// selector dictionary is passed empty.
		/// </summary>
		private bool TryGetLinkedMinMaxValues(IEnumerable<IReinforcement> reinforcements)
		{
			IDRDResultNonLinear result = this.calculationResult as IDRDResultNonLinear;
			if (result == null)
			{
				return false;
			}
			List<ResultElement1DBase> list = new List<ResultElement1DBase>();
			IDictionary<IReinforcement, ValueSelector> dictionary = new Dictionary<IReinforcement, ValueSelector>();
			// Keeps member ids whose increment value is positive; for example {3: 2, 5: 0} leaves
			// only 3.
			HashSet<int> forceIds = new HashSet<int>((
				from x in this.calculationResult.GetMemberIncrement()
				where x.Value > 0
				select x.Key));
			foreach (IReinforcement reinforcement in reinforcements)
			{
				IList<Tuple<ResultElement1DBase, ResultElement1DBase>> list2 = result.GetForcesIncrementsNoNodes(reinforcement, this.increment);
				if (list2 != null)
				{
					foreach (Tuple<ResultElement1DBase, ResultElement1DBase> tuple in list2)
					{
						if (tuple.Item1 != null && forceIds.Contains(tuple.Item1.MemberId))
						{
							list.Add(tuple.Item1);
						}
						if (tuple.Item2 != null && forceIds.Contains(tuple.Item2.MemberId))
						{
							list.Add(tuple.Item2);
						}
					}
				}
			}
			List<ResultMinMaxValuesElement1D.Criterion> clausesArray = new List<ResultMinMaxValuesElement1D.Criterion>();
			clausesArray.Add(new ResultMinMaxValuesElement1D.Criterion
			{
				Kind = Force.reinf_stress,
				Selector = ResultValueCalculator.Selectors.GetMemberValue,
				Tolerance = 0.001
			});
			return this.FillMinMaxValues(reinforcements, list, clausesArray, dictionary);
		}

		/// <summary>
		/// Gathers element results per reinforcement and gives each reinforcement a ValueSelector
		/// whose Details hold a symmetric bond-stress range for each matched result.
		/// </summary>
		private bool TryGetMinMaxValues(IEnumerable<IReinforcement> reinforcements)
		{
			IDRDResultNonLinear result = this.calculationResult as IDRDResultNonLinear;
			if (result == null)
			{
				return false;
			}
			List<ResultElement1D> list = new List<ResultElement1D>();
			IDictionary<IReinforcement, ValueSelector> dictionary = new Dictionary<IReinforcement, ValueSelector>();
			HashSet<int> forceIds = new HashSet<int>((
				from x in this.calculationResult.GetMemberIncrement()
				where x.Value > 0
				select x.Key));
			foreach (IReinforcement reinforcement in reinforcements)
			{
				IEnumerable<ResultElement1D> enumerable = result.GetForcesIncrements(reinforcement, this.increment);
				IEnumerable<ResultElement1D> enumerable2 = null;
				if (enumerable != null)
				{
					// Node results are dropped, so only element results of members in forceIds
					// remain.
					IEnumerable<ResultElement1D> enumerable3 = enumerable.Where(delegate (ResultElement1D x)
					{
						if (forceIds.Contains(x.MemberId))
						{
							return !(x is ResultElement1DNode);
						}
						return false;
					});
					// Materialising the filter lets the FirstOrDefault lookups below scan a fixed
					// list instead of re-running the filter for every data entry.
					enumerable2 = enumerable3.ToList<ResultElement1D>();
				}
				if (enumerable2 != null)
				{
					list.AddRange(enumerable2);
					IDictionary<ResultElement1DBase, Tuple<double, double>> dictionary2 = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
					IEnumerable<DataElement1D> enumerable4 = result.GetData(reinforcement);
					if (enumerable4 != null)
					{
						foreach (DataElement1D dataElement1D in enumerable4)
						{
							// A data entry matches a result when set id equals member id, Node1Id
							// equals NodeAId, and the indexes agree; entries without a match add
							// nothing.
							ResultElement1DBase resultElement1DBase = enumerable2.FirstOrDefault((ResultElement1D x) => x.MemberId == dataElement1D.SetId && x.NodeAId == dataElement1D.Node1Id && x.ElementIndex == dataElement1D.Index);
							if (resultElement1DBase != null)
							{
								// Tau is narrowed to float and becomes the range (-Tau, Tau); for
								// example, Tau 2.5 gives (-2.5, 2.5).
								float num = (float)(dataElement1D as DataBondElement1D).Tau;
								dictionary2.Add(resultElement1DBase, new Tuple<double, double>(-num, num));
							}
						}
					}
					// Only reinforcements whose force increments were not null get an entry; the
					// overall min and max stay 0, and the bounds live in Details.
					dictionary.Add(reinforcement, new ValueSelector
					{
						MinValue = 0.0,
						MaxValue = 0.0,
						Details = dictionary2
					});
				}
			}
			// bond_tau is read as a reference value at 1E-08, and bond_slip as a scaled reference
			// value at 1E-05.
			List<ResultMinMaxValuesElement1D.Criterion> clausesArray = new List<ResultMinMaxValuesElement1D.Criterion>();
			clausesArray.Add(new ResultMinMaxValuesElement1D.Criterion
			{
				Kind = Force.bond_tau,
				Selector = ResultValueCalculator.Selectors.GetReferenceValue,
				Tolerance = 1E-08
			});
			clausesArray.Add(new ResultMinMaxValuesElement1D.Criterion
			{
				Kind = Force.bond_slip,
				Selector = ResultValueCalculator.Selectors.GetScaledReferenceValue,
				Tolerance = 1E-05
			});
			// The list is converted to the base element type that FillMinMaxValues accepts.
			return this.FillMinMaxValues(reinforcements, list.ToList<ResultElement1DBase>(), clausesArray, dictionary);
		}

		/// <summary>
		/// Uses raw data entries whose SetId is in forceIds, reading lower values for bond strain
		/// and upper values for its limit, both at 1E-06.
		/// </summary>
		private bool TryGetDataMinMaxValues(IEnumerable<IReinforcement> reinforcements)
		{
			IDRDResultNonLinear result = this.calculationResult as IDRDResultNonLinear;
			if (result == null)
			{
				return false;
			}
			List<DataElement1D> list = new List<DataElement1D>();
			HashSet<int> forceIds = new HashSet<int>((
				from x in this.calculationResult.GetMemberIncrement()
				where x.Value > 0
				select x.Key));
			foreach (IReinforcement reinforcement in reinforcements)
			{
				IEnumerable<DataElement1D> enumerable = result.GetData(reinforcement);
				if (enumerable != null)
				{
					list.AddRange(enumerable.Where((DataElement1D x) => forceIds.Contains(x.SetId)));
				}
			}
			List<ResultMinMaxValuesElement1D.Criterion> clausesArray = new List<ResultMinMaxValuesElement1D.Criterion>();
			clausesArray.Add(new ResultMinMaxValuesElement1D.Criterion
			{
				Kind = Force.bond_strain,
				DataSelector = ResultValueCalculator.Selectors.GetDataLowerValue,
				Tolerance = 1E-06
			});
			clausesArray.Add(new ResultMinMaxValuesElement1D.Criterion
			{
				Kind = Force.bond_strain_limit,
				DataSelector = ResultValueCalculator.Selectors.GetDataUpperValue,
				Tolerance = 1E-06
			});
			// No per-reinforcement selectors are built, so the dictionary is passed empty.
			IDictionary<IReinforcement, ValueSelector> dictionary = new Dictionary<IReinforcement, ValueSelector>();
			return this.FillMinMaxValues(reinforcements, list, clausesArray, dictionary);
		}
    }
}
