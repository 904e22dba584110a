/*
 * Writes a one-dimensional stress limitation check into a spreadsheet, one row per result position
 * along each visible element. It reads the check's result types, groups them by reader result
 * type, and collects every visible element result per type for all reinforcements. It then walks
 * the lists in step, gathering one position per type for each row. The method returns early,
 * leaving the sheet partly written, when the model, check value, result types or collected results
 * are absent.
 */
using Singletons;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Reads several fields of this partial class (nonLinearResults, resultCase), always using
		/// the first non-linear result, so that list must hold at least one entry.
		/// </summary>
		private void WriteResultsToSheet(SheetAccessor sheet, IEnumerable<IReinforcement2D> reinforcements, StressLimitationCheckValue1D checkValue)
		{
			// If the first result's model is not an IDRModel2D, nothing is written, not even the
			// sheet name.
			IDRModel2D model2D = SingletonHolder7.Invoke(nonLinearResults[0]) as IDRModel2D;
			if (model2D != null)
			{
				ReportContext context = new ReportContext();
				sheet.Name = ResourceStringTable.ReadString(10134);
				// The sheet is named before this check, so a null check value still leaves a
				// renamed but empty sheet.
				if (checkValue == null)
				{
					return;
				}
				// Row 1 holds the six column headers that the data rows below fill in the same
				// order.
				InstanceHolder0214.Invoke(sheet)[1, 1].Text = ResourceStringTable.ReadString(2754);
				InstanceHolder0214.Invoke(sheet)[1, 2].Text = ResourceStringTable.ReadString(2745);
				InstanceHolder0214.Invoke(sheet)[1, 3].Text = ResourceStringTable.ReadString(5143);
				InstanceHolder0214.Invoke(sheet)[1, 4].Text = ResourceStringTable.ReadString(10179);
				InstanceHolder0214.Invoke(sheet)[1, 5].Text = ResourceStringTable.ReadString(10184);
				InstanceHolder0214.Invoke(sheet)[1, 6].Text = ResourceStringTable.ReadString(10197);
				// Row 1 is the header; row is incremented before each write, so the first data row
				// is 2.
				int row = 1;
				// Only map entries that pass the non-zero filter supply indices to the context
				// used for visibility filtering below.
				context.ResultIndices = InstanceHolder125.InvokeStatic(((IEnumerable<KeyValuePair<int, int>>)IndexMapHolder.Invoke(SingletonHolder1393.Invoke(nonLinearResults[0]))).Where(DelegateCache.DelegateTargets.HasNonZeroValue).Select(DelegateCache.DelegateTargets.GetValue));
				IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> resultTypes = InstanceHolder903.Invoke(checkValue);
				if (resultTypes == null || resultTypes.Count == 0)
				{
					return;
				}
				// Result types sharing the same reader type are grouped, so element results are
				// fetched once per reader type rather than once per key.
				List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> typeGroups = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> group in resultTypes.GroupBy(DelegateCache.DelegateTargets.GetResultType))
				{
					IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> entry in group)
					{
						entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
					}
					typeGroups.Add(Tuple.Create(group.Key, entries));
				}
				IDictionary<ResultElement1DReader.ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>> resultsByType = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>>();
				foreach (IReinforcement2D reinforcement in reinforcements)
				{
					foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> typeGroup in typeGroups)
					{
						IEnumerable<ResultElement1D> elementResults = SingletonHolder1426.Invoke(nonLinearResults[0], typeGroup.Item1, reinforcement, resultCase);
						IEnumerable<ResultElement1D> visibleResults = null;
						if (elementResults != null)
						{
							// The visibility predicate is created on first use and cached on the
							// context for every later reinforcement and type.
							visibleResults = elementResults.Where(context.ElementFilter ?? (context.ElementFilter = new Func<ResultElement1D, bool>(context.IsVisibleElement)));
							if (visibleResults != null)
							{
								// Results for one type are appended across all reinforcements in
								// reinforcement order, so index i in each type's list refers to
								// the same reinforcement and element only if every type yields the
								// same elements in the same order.
								if (!resultsByType.TryGetValue(typeGroup.Item1, out List<Tuple<IReinforcement2D, ResultElement1D>> typeResults))
								{
									typeResults = new List<Tuple<IReinforcement2D, ResultElement1D>>();
									resultsByType.Add(typeGroup.Item1, typeResults);
								}
								foreach (ResultElement1D elementResult in visibleResults)
								{
									typeResults.Add(Tuple.Create(reinforcement, elementResult));
								}
							}
						}
					}
				}
				if (resultsByType.Count == 0)
				{
					return;
				}
				IDRModel2D model = model2D;
				// The first key's list drives the loop, and each other type's list is indexed with
				// the same i and j.
				ResultElement1DReader.ResultType firstType = resultsByType.Keys.First();
				for (int i = 0; i < resultsByType[firstType].Count; i++)
				{
					Tuple<IReinforcement2D, ResultElement1D> pair = resultsByType[firstType][i];
					IReinforcement2D reinforcement = pair.Item1;
					// The inner bound is the number of positions in the element's result; e.g. two
					// reinforcements with three elements of five positions each give 2 × 3 × 5 =
					// 30 data rows.
					for (int j = 0; j < DefaultHolder50.Invoke(SingletonHolder0343.Invoke(pair.Item2)); j++)
					{
						IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> positions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
						foreach (ResultElement1DReader.ResultType resultType in resultsByType.Keys)
						{
							positions.Add(resultType, InstanceHolder0184.Invoke(SingletonHolder0343.Invoke(resultsByType[resultType][i].Item2), j));
						}
						double calculatedValue = SingletonHolder0605.Invoke(checkValue, positions, reinforcement, model, InstanceHolder1173.Invoke(nonLinearResults[0]));
						row++;
						InstanceHolder0214.Invoke(sheet)[row, 1].Value = InstanceHolder803.Invoke(ElementIdOf.Invoke(pair.Item2));
						// When the check on the reinforcement's label returns true, an empty
						// string is written instead of the label.
						InstanceHolder0214.Invoke(sheet)[row, 2].Text = (HolderBluff.InvokeStatic(InstanceHolder182.Invoke(reinforcement)) ? "" : InstanceHolder182.Invoke(reinforcement));
						// Columns 3 to 6 are filled by key from the check value's data, and cells
						// whose key is absent are left untouched.
						CopyValueIfPresent(InstanceHolder0214.Invoke(sheet)[row, 3], HolderMantle.Invoke(checkValue), ResourceStringTable.ReadString(5143));
						CopyValueIfPresent(InstanceHolder0214.Invoke(sheet)[row, 4], HolderMantle.Invoke(checkValue), ResourceStringTable.ReadString(10220));
						CopyValueIfPresent(InstanceHolder0214.Invoke(sheet)[row, 5], HolderMantle.Invoke(checkValue), ResourceStringTable.ReadString(10233));
						CopyValueIfPresent(InstanceHolder0214.Invoke(sheet)[row, 6], HolderMantle.Invoke(checkValue), ResourceStringTable.ReadString(10254));
					}
				}
			}
		}
	}
}
