/*
 * Finds, for each stress quantity and each reinforcement, the positions along the reinforcement
 * that carry its two extreme values. Each result is matched to a reinforcement, and each of its
 * positions is evaluated by every stress function. Two running tables, keyed by value kind and
 * then by reinforcement hash code, keep the current extreme entries. A tie within precision goes
 * to the point that lies earlier. The tables are then copied into elementValues, replacing any
 * earlier content for the same value kinds.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.Math;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	internal partial class ResultMinMaxValuesElement1D
	{
		private bool FillMinMaxValues(IEnumerable<IReinforcement> listShearAndBending, List<ResultElement1DBase> listOfResults, List<ResultMinMaxValuesElement1D.ListOfStressValueMinMax1D> listOfStress, IDictionary<IReinforcement, ResultMinMaxValuesElement1D.ValueSelector> hshMinMaxValuesReinforcement)
		{
			// The index map must be set on the shared holder before any matcher reads it.
			ElementIndexHolder indexHolder = new ElementIndexHolder();
			IEnumerable<IReinforcement> reinforcements = GetReinforcements();
			indexHolder.ElementIndexMap = CreateElementIndexMap();
			// Entries in firstExtremes are created with the Max tag and entries in secondExtremes
			// with the Min tag; each inner dictionary is keyed by reinforcement hash code.
			Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>> firstExtremes = new Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>>();
			Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>> secondExtremes = new Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>>();
			foreach (ResultElement1DBase result in listOfResults)
			{
				ReinforcementMatcher matcher = new ReinforcementMatcher();
				matcher.Lookup = indexHolder;
				matcher.ResultBase = result;
				// Takes the first reinforcement from GetReinforcements that the matcher accepts
				// for this result.
				IReinforcement reinforcement = reinforcements.FirstOrDefault(matcher.MatchesReinforcement);
				int hashCode = reinforcement.GetHashCode();
				ResultMinMaxValuesElement1D.ValueSelector valueSelector;
				// Without a stored selector, a fresh default one is used for this reinforcement.
				if (!hshMinMaxValuesReinforcement.TryGetValue(reinforcement, out valueSelector))
				{
					valueSelector = new ResultMinMaxValuesElement1D.ValueSelector();
				}
				foreach (ResultElement1DPosition position in result.Positions)
				{
					// NaN marks the coordinate as not yet computed, so AccumulateValueUntilElement
					// runs at most once per position and the result is reused by every stress
					// function.
					double coordinate = double.NaN;
					foreach (ResultMinMaxValuesElement1D.ListOfStressValueMinMax1D listOfStressValueMinMax1D in listOfStress)
					{
						float value = listOfStressValueMinMax1D.ValueFunction(position, result, valueSelector);
						IDictionary<int, MinMaxValue1D> firstValues;
						if (!firstExtremes.TryGetValue(listOfStressValueMinMax1D.Element1DValue, out firstValues))
						{
							firstValues = new Dictionary<int, MinMaxValue1D>();
							firstExtremes.Add(listOfStressValueMinMax1D.Element1DValue, firstValues);
						}
						// The first value seen for a reinforcement is always stored.
						bool replace = !firstValues.ContainsKey(hashCode);
						if (!replace)
						{
							MinMaxValue1D existing = firstValues[hashCode];
							// When the stored value is lesser than the new one within the
							// precision, the new value takes over, and the displaced entry is
							// retagged Min.
							if (existing.ResultValue.IsLesser(value, listOfStressValueMinMax1D.Precision))
							{
								existing.OriginalMinMax = MinMax.Min;
								replace = true;
							}
							else if (existing.ResultValue.IsEqual(value, listOfStressValueMinMax1D.Precision))
							{
								// On a tie within precision, the coordinate is needed to compare
								// the two points along the reinforcement.
								if (double.IsNaN(coordinate))
								{
									coordinate = AccumulateValueUntilElement(result.ElementId, position.Position);
								}
								IPoint3D point = DRDCalculationTools.GetPoint(reinforcement, coordinate);
								IPoint3D existingPoint = DRDCalculationTools.GetPoint(existing.Reinforcement, existing.Coordinate);
								// Only a point lying before the stored one wins the tie, so ties
								// keep the earliest position.
								if (DRDCalculationTools.IsPointBefore(point, existingPoint, result.ElementId, existing.ElementId))
								{
									existing.OriginalMinMax = MinMax.Min;
									replace = true;
								}
							}
						}
						bool replacedFirst = false;
						if (replace)
						{
							if (double.IsNaN(coordinate))
							{
								coordinate = AccumulateValueUntilElement(result.ElementId, position.Position);
							}
							firstValues[hashCode] = new MinMaxValue1D(reinforcement, MinMax.Max, coordinate, value, listOfStressValueMinMax1D.Precision, listOfStressValueMinMax1D.Element1DValue, result.ElementId, position.Section, increment);
							replacedFirst = true;
						}
						IDictionary<int, MinMaxValue1D> secondValues;
						if (!secondExtremes.TryGetValue(listOfStressValueMinMax1D.Element1DValue, out secondValues))
						{
							secondValues = new Dictionary<int, MinMaxValue1D>();
							secondExtremes.Add(listOfStressValueMinMax1D.Element1DValue, secondValues);
						}
						// Mirrors the first table with IsGreater, so here the smaller value wins.
						replace = !secondValues.ContainsKey(hashCode);
						if (!replace)
						{
							MinMaxValue1D existing = secondValues[hashCode];
							if (existing.ResultValue.IsGreater(value, listOfStressValueMinMax1D.Precision))
							{
								existing.OriginalMinMax = MinMax.Max;
								replace = true;
							}
							else if (existing.ResultValue.IsEqual(value, listOfStressValueMinMax1D.Precision))
							{
								if (double.IsNaN(coordinate))
								{
									coordinate = AccumulateValueUntilElement(result.ElementId, position.Position);
								}
								IPoint3D point = DRDCalculationTools.GetPoint(reinforcement, coordinate);
								IPoint3D existingPoint = DRDCalculationTools.GetPoint(existing.Reinforcement, existing.Coordinate);
								if (DRDCalculationTools.IsPointBefore(point, existingPoint, result.ElementId, existing.ElementId))
								{
									existing.OriginalMinMax = MinMax.Max;
									replace = true;
								}
							}
						}
						if (replace)
						{
							// When one position replaces both entries, as it does for the first
							// value, both tables share one object tagged MinMax.
							if (replacedFirst)
							{
								firstValues[hashCode].OriginalMinMax = MinMax.MinMax;
								secondValues[hashCode] = firstValues[hashCode];
							}
							else
							{
								if (double.IsNaN(coordinate))
								{
									coordinate = AccumulateValueUntilElement(result.ElementId, position.Position);
								}
								secondValues[hashCode] = new MinMaxValue1D(reinforcement, MinMax.Min, coordinate, value, listOfStressValueMinMax1D.Precision, listOfStressValueMinMax1D.Element1DValue, result.ElementId, position.Section, increment);
							}
						}
					}
				}
			}
			// Results are written only after every result has been scanned, so each list reflects
			// all positions.
			foreach (ResultMinMaxValuesElement1D.ListOfStressValueMinMax1D listOfStressValueMinMax1D2 in listOfStress)
			{
				IDictionary<int, IList<MinMaxValue1D>> values;
				if (this.elementValues.TryGetValue(listOfStressValueMinMax1D2.Element1DValue, out values))
				{
					// Clearing removes entries from a previous call for this value kind.
					values.Clear();
				}
				else
				{
					values = new Dictionary<int, IList<MinMaxValue1D>>();
					this.elementValues.Add(listOfStressValueMinMax1D2.Element1DValue, values);
				}
				if (firstExtremes.ContainsKey(listOfStressValueMinMax1D2.Element1DValue) && secondExtremes.ContainsKey(listOfStressValueMinMax1D2.Element1DValue))
				{
					IDictionary<int, MinMaxValue1D> firstValues = firstExtremes[listOfStressValueMinMax1D2.Element1DValue];
					IDictionary<int, MinMaxValue1D> secondValues = secondExtremes[listOfStressValueMinMax1D2.Element1DValue];
					// Only reinforcements listed in listShearAndBending are written, and only
					// those that have entries in both tables.
					foreach (IReinforcement reinforcement2 in listShearAndBending)
					{
						int hashCode2 = reinforcement2.GetHashCode();
						if (firstValues.ContainsKey(hashCode2) && secondValues.ContainsKey(hashCode2))
						{
							// Reference equality means one position holds both extremes, so a
							// single entry tagged MinMax is stored.
							if ((object)firstValues[hashCode2] == (object)secondValues[hashCode2])
							{
								firstValues[hashCode2].OriginalMinMax = MinMax.MinMax;
								values[hashCode2] = new List<MinMaxValue1D> { firstValues[hashCode2] };
							}
							else
							{
								// For example, values 5, 8 and 2 at three positions give a shared
								// entry of 5, then a Max entry of 8, then a Min entry of 2, so
								// this list is [8, 2].
								values[hashCode2] = new List<MinMaxValue1D>
								{
									firstValues[hashCode2],
									secondValues[hashCode2]
								};
							}
						}
					}
				}
			}
			// True is the only value this method returns.
			return true;
		}
	}
}
