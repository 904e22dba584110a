/*
 * Gathers 1D tendon results and 2D wall results for the current step `index`, plus the same
 * results for an earlier reference step, and hands both sets to CollectMinMaxValues for the
 * min/max check. The reference step is the first ULS step of a non-linear result, or the first SLS
 * step if no usable ULS step exists. Its results go into separate dictionaries only when that step
 * lies before `index`. When it equals `index`, the current-step dictionaries are reused for it.
 * Models that are not 2D produce false without any collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
	internal partial class CheckMinMaxValuesElement1D2
	{
		private bool EvaluateMinMax(CheckValue1D2 checkValue, IEnumerable<ITendon2D> tendons)
		{
			// Only a 2D model has the wall geometry read below; any other model type falls through
			// to the final return false.
			IDRModel2D n = drdResult.Model as IDRModel2D;
			if (n != null)
			{
				IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> x = null;
				IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> y = null;
				// -1 means there is no reference step; x and y then stay null when passed on.
				int z = -1;
				// For a linear result the cast yields null, so no reference step is set.
				IEnumerable<int> @as = (drdResult as IDRDResultNonLinear)?.GetStepIndices(SubCaseType.ULS);
				if (@as != null && @as.Any())
				{
					int bh = @as.First();
					// A first step after `index` is ignored. For example, with ULS first step 3:
					// at index 5, z = 3 and x/y are filled from step 3; at index 3, z = 3 and x/y
					// later alias the current results; at index 2, the SLS steps are tried
					// instead.
					if (bh <= index)
					{
						z = bh;
					}
					if (bh < index)
					{
						x = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
						y = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
					}
				}
				// SLS is consulted only when ULS gave no step at or before `index`.
				if (z == -1)
				{
					@as = (drdResult as IDRDResultNonLinear)?.GetStepIndices(SubCaseType.SLS);
					if (@as != null && @as.Any())
					{
						int bi = @as.First();
						if (bi <= index)
						{
							z = bi;
						}
						if (bi < index)
						{
							x = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
							y = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
						}
					}
				}
				// The kept sub-indices are the StepMap keys whose value is positive; they filter
				// the 1D results only.
				HashSet<int> selectedIndices = new HashSet<int>(drdResult.StepInfo.StepMap
					.Where(a => a.Value > 0)
					.Select(a => a.Key));
				IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> results1D = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
				IDictionary<DataType, List<DataElement1D>> dataValues = new Dictionary<DataType, List<DataElement1D>>();
				List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> resultTypes1D = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
				// Entries with a null key are skipped, and the rest are grouped by result type so
				// each type is fetched once per tendon or wall.
				foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> group in checkValue.ResLCs.Where((KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> a) => a.Key != null).GroupBy((KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> a) => a.Value.Item1))
				{
					IList<Tuple<string, int>> names = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> item in group)
					{
						names.Add(Tuple.Create(item.Key, item.Value.Item2));
					}
					Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item2 = Tuple.Create(group.Key, names);
					resultTypes1D.Add(item2);
				}
				foreach (ITendon2D item3 in tendons)
				{
					foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item4 in resultTypes1D)
					{
						IEnumerable<ResultElement1D> stepResults = drdResult.GetResults1D(item4.Item1, item3, index);
						if (stepResults != null)
						{
							if (!results1D.TryGetValue(item4.Item1, out var value))
							{
								value = new List<ResultElement1D>();
								results1D.Add(item4.Item1, value);
							}
							// Lists accumulate across tendons, so one list per result type holds
							// the results of every tendon.
							value.AddRange(stepResults.Where((ResultElement1D b) => selectedIndices.Contains(b.Index)));
						}
						// Only a reference step strictly before `index` is fetched separately.
						// This matches the case where x was allocated, so x is not null here.
						if (z > -1 && z < index)
						{
							stepResults = drdResult.GetResults1D(item4.Item1, item3, z);
							if (stepResults != null)
							{
								if (!x.TryGetValue(item4.Item1, out var value2))
								{
									value2 = new List<ResultElement1D>();
									x.Add(item4.Item1, value2);
								}
								value2.AddRange(stepResults.Where((ResultElement1D b) => selectedIndices.Contains(b.Index)));
							}
						}
					}
				}
				IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> results2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
				IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> values2D = checkValue.ResLCs2D;
				List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> resultTypes2D = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>>> group2 in values2D.Where((KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> a) => a.Key != null).GroupBy((KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> a) => a.Value.Item1))
				{
					IList<Tuple<string, int>> names2 = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> item5 in group2)
					{
						names2.Add(Tuple.Create(item5.Key, item5.Value.Item2));
					}
					Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item6 = Tuple.Create(group2.Key, names2);
					resultTypes2D.Add(item6);
				}
				// Every Wall2D in the model geometry contributes, and unlike the tendon results
				// these are not filtered by the selected indices.
				foreach (Wall2D item7 in n.Geometry.Elements.OfType<Wall2D>())
				{
					foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item8 in resultTypes2D)
					{
						IEnumerable<ResultElement2D> wallResults = drdResult.GetResults2D(item8.Item1, item7, index);
						if (wallResults != null)
						{
							if (!results2D.TryGetValue(item8.Item1, out var value3))
							{
								value3 = new List<ResultElement2D>();
								results2D.Add(item8.Item1, value3);
							}
							value3.AddRange(wallResults);
						}
						// This skips the reference fetch when there is no earlier reference step,
						// which also keeps y from being dereferenced while null.
						if (z <= -1 || z >= index)
						{
							continue;
						}
						wallResults = drdResult.GetResults2D(item8.Item1, item7, z);
						if (wallResults != null)
						{
							if (!y.TryGetValue(item8.Item1, out var value4))
							{
								value4 = new List<ResultElement2D>();
								y.Add(item8.Item1, value4);
							}
							value4.AddRange(wallResults);
						}
					}
				}
				// When the reference step is the current one, the same dictionaries serve as both
				// sets instead of being fetched twice.
				if (z == index)
				{
					x = results1D;
					y = results2D;
				}
				IDRCalcCase calcCase = (drdResult as IDRDResultNonLinear)?.CalcCase;
				// The calc case is null for linear results. dataValues is passed empty.
				return CollectMinMaxValues(tendons, results2D, results1D, y, x, dataValues, checkValue, calcCase, drdResult, selectedIndices);
			}
			return false;
		}
	}
}
