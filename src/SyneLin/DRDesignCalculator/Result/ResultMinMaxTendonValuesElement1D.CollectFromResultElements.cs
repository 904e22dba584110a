/*
 * Finds, for each requested result quantity and each tendon, the element position with the
 * smallest and the largest tendon value across the given 1D result elements. Each element is
 * matched to one candidate tendon, and every position is evaluated for every input. Running minima
 * and maxima are kept per quantity and tendon id. A single entry object may serve as both the
 * minimum and the maximum, and its role flag is rewritten as candidates replace it. When the scan
 * ends, the surviving entries are copied into the instance's elementValues map, replacing what
 * that map held for those quantities.
 */
using CI.Math;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;
namespace SyneLin.DRDesignCalculator.Result
{
	internal partial class ResultMinMaxTendonValuesElement1D
	{
		/// <summary>
		/// Returns true on every path. The only instance state it writes is elementValues.
		/// </summary>
		private bool CollectMinMaxTendonValues(IEnumerable<ITendon2D> tendons, List<ResultElement1DBase> elements, List<ResultMinMaxTendonValuesElement1D.MinMaxTendonInput> inputs, IDictionary<ITendon2D, ResultMinMaxTendonValuesElement1D.TendonRangeSource> tendonRanges)
		{
			ResultMinMaxTendonValuesElement1D.ElementIndexMap indexMap = new ResultMinMaxTendonValuesElement1D.ElementIndexMap();
			IEnumerable<ITendon2D> candidateTendons = GetRelevantTendons();
			// The index map is handed to each element's filter, so IsTendonOfElement can match
			// elements to tendons through these indices.
			indexMap.Indices = GetElementIndices();
			Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>> minValues = new Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>>();
			Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>> maxValues = new Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>>();
			for (List<ResultElement1DBase>.Enumerator elementEnumerator = elements.GetEnumerator(); elementEnumerator.MoveNext(); )
			{
				ResultMinMaxTendonValuesElement1D.ElementTendonFilter filter = new ResultMinMaxTendonValuesElement1D.ElementTendonFilter();
				filter.Outer = indexMap;
				filter.Element = elementEnumerator.Current;
				// Takes the first candidate tendon that the filter accepts for this element. That
				// tendon's id keys every min and max entry recorded for the element.
				ITendon2D tendon = Enumerable.FirstOrDefault<ITendon2D>(candidateTendons, new System.Func<ITendon2D, bool>(filter.IsTendonOfElement));
				int tendonId = tendon.Id;
				ResultMinMaxTendonValuesElement1D.TendonRangeSource range;
				// A tendon without a stored range gets a fresh default TendonRangeSource, which is
				// used only for this element and is not added to tendonRanges.
				if (!tendonRanges.TryGetValue(tendon, out range))
				{
					range = new ResultMinMaxTendonValuesElement1D.TendonRangeSource();
				}
				IEnumerator<ResultElement1DPosition> positions = filter.Element.PositionsValues.GetEnumerator();
				try
				{
					while (positions.MoveNext())
					{
						ResultElement1DPosition position = positions.Current;
						// NaN means the location along the tendon has not been computed yet. It is
						// integrated at most once per position and then reused by all inputs.
						double location = double.NaN;
						for (List<ResultMinMaxTendonValuesElement1D.MinMaxTendonInput>.Enumerator inputEnumerator = inputs.GetEnumerator(); inputEnumerator.MoveNext(); )
						{
							ResultMinMaxTendonValuesElement1D.MinMaxTendonInput input = inputEnumerator.Current;
							float value = ResultMinMaxTendonValuesElement1D.GetTendonValue(input.Quantity, position, filter.Element, range);
							IDictionary<int, MinMaxTendonValue1D> minByTendon;
							if (!minValues.TryGetValue(input.ElementValue, out minByTendon))
							{
								minByTendon = new Dictionary<int, MinMaxTendonValue1D>();
								minValues[input.ElementValue] = minByTendon;
							}
							bool replaced;
							// With no entry yet for this tendon, replaced starts true, so the
							// first value always becomes the minimum.
							if (!(replaced = !minByTendon.ContainsKey(tendonId)))
							{
								if (minByTendon[tendonId].Value.IsGreater(value, input.Precision))
								{
									// The old entry may be the same object held in maxByTendon, so
									// it keeps the Max role rather than being left flagged as a
									// minimum.
									minByTendon[tendonId].SetMinMax(MinMax.Max);
									replaced = true;
								}
								else if (minByTendon[tendonId].Value.IsEqual(value, input.Precision))
								{
									if (double.IsNaN(location))
									{
										location = IntegrateUpToNode(filter.Element.Id, position.Position);
									}
									CI.Geometry3D.IPoint3D currentPoint = DRDCalculationTools.GetTendonPoint(tendon, location);
									CI.Geometry3D.IPoint3D storedPoint = DRDCalculationTools.GetTendonPoint(minByTendon[tendonId].Tendon, minByTendon[tendonId].Position);
									// On a tie within the precision, the geometric preference
									// between the two tendon points decides whether the new
									// position replaces the stored one.
									if (DRDCalculationTools.IsPreferred(currentPoint, storedPoint, filter.Element.Id, minByTendon[tendonId].Increment))
									{
										minByTendon[tendonId].SetMinMax(MinMax.Max);
										replaced = true;
									}
								}
							}
							bool minReplaced = false;
							if (replaced)
							{
								if (double.IsNaN(location))
								{
									location = IntegrateUpToNode(filter.Element.Id, position.Position);
								}
								// Also sets minReplaced, which tells the max step below that it
								// may share this object.
								minByTendon[tendonId] = new MinMaxTendonValue1D(tendon, MinMax.Min, location, value, input.Precision, input.ElementValue, filter.Element.Id, position.PositionsValues, increment);
								minReplaced = true;
							}
							IDictionary<int, MinMaxTendonValue1D> maxByTendon;
							if (!maxValues.TryGetValue(input.ElementValue, out maxByTendon))
							{
								maxByTendon = new Dictionary<int, MinMaxTendonValue1D>();
								maxValues[input.ElementValue] = maxByTendon;
							}
							if (!(replaced = !maxByTendon.ContainsKey(tendonId)))
							{
								if (maxByTendon[tendonId].Value.IsLesser(value, input.Precision))
								{
									// This mirrors the min logic, handing the displaced shared
									// entry back the Min role.
									maxByTendon[tendonId].SetMinMax(MinMax.Min);
									replaced = true;
								}
								else if (maxByTendon[tendonId].Value.IsEqual(value, input.Precision))
								{
									if (double.IsNaN(location))
									{
										location = IntegrateUpToNode(filter.Element.Id, position.Position);
									}
									CI.Geometry3D.IPoint3D currentPoint = DRDCalculationTools.GetTendonPoint(tendon, location);
									CI.Geometry3D.IPoint3D storedPoint = DRDCalculationTools.GetTendonPoint(maxByTendon[tendonId].Tendon, maxByTendon[tendonId].Position);
									if (DRDCalculationTools.IsPreferred(currentPoint, storedPoint, filter.Element.Id, maxByTendon[tendonId].Increment))
									{
										maxByTendon[tendonId].SetMinMax(MinMax.Min);
										replaced = true;
									}
								}
							}
							if (replaced)
							{
								if (minReplaced)
								{
									// Example: the first value 5 for a tendon creates a Min entry,
									// and the max step finds no entry either, so one object
									// flagged MinMax fills both maps. A later value 3 relabels
									// that object as Max and creates a new Min entry. The max step
									// leaves the 5 entry in place, since it is not lesser than 3.
									minByTendon[tendonId].SetMinMax(MinMax.MinMax);
									maxByTendon[tendonId] = minByTendon[tendonId];
								}
								else
								{
									if (double.IsNaN(location))
									{
										location = IntegrateUpToNode(filter.Element.Id, position.Position);
									}
									maxByTendon[tendonId] = new MinMaxTendonValue1D(tendon, MinMax.Max, location, value, input.Precision, input.ElementValue, filter.Element.Id, position.PositionsValues, increment);
								}
							}
						}
					}
				}
				finally
				{
					if (positions != null)
					{
						positions.Dispose();
					}
				}
			}
			// In the second phase, each input's quantity gets a cleared or new per-tendon map in
			// elementValues, so stale tendons are removed.
			for (List<ResultMinMaxTendonValuesElement1D.MinMaxTendonInput>.Enumerator inputEnumerator = inputs.GetEnumerator(); inputEnumerator.MoveNext(); )
			{
				ResultMinMaxTendonValuesElement1D.MinMaxTendonInput input = inputEnumerator.Current;
				IDictionary<int, IList<MinMaxTendonValue1D>> valuesByTendon;
				if (this.elementValues.TryGetValue(input.ElementValue, out valuesByTendon))
				{
					valuesByTendon.Clear();
				}
				else
				{
					valuesByTendon = new Dictionary<int, IList<MinMaxTendonValue1D>>();
					this.elementValues[input.ElementValue] = valuesByTendon;
				}
				if (minValues.ContainsKey(input.ElementValue))
				{
					if (maxValues.ContainsKey(input.ElementValue))
					{
						IDictionary<int, MinMaxTendonValue1D> minByTendon = minValues[input.ElementValue];
						IDictionary<int, MinMaxTendonValue1D> maxByTendon = maxValues[input.ElementValue];
						// This iterates the tendons argument rather than the candidates, and it
						// keeps only ids that have both a minimum and a maximum.
						IEnumerator<ITendon2D> tendonEnumerator = tendons.GetEnumerator();
						try
						{
							while (tendonEnumerator.MoveNext())
							{
								int id = tendonEnumerator.Current.Id;
								if (minByTendon.ContainsKey(id) && maxByTendon.ContainsKey(id))
								{
									// Reference equality finds a single position that is both
									// extreme. It is stored once with the MinMax role instead of
									// twice.
									if ((object)minByTendon[id] == (object)maxByTendon[id])
									{
										minByTendon[id].SetMinMax(MinMax.MinMax);
										valuesByTendon[id] = new List<MinMaxTendonValue1D>
										{
											minByTendon[id]
										};
									}
									else
									{
										valuesByTendon[id] = new List<MinMaxTendonValue1D>
										{
											minByTendon[id],
											maxByTendon[id]
										};
									}
								}
							}
						}
						finally
						{
							if (tendonEnumerator != null)
							{
								tendonEnumerator.Dispose();
							}
						}
					}
				}
			}
			return true;
		}
	}
}
