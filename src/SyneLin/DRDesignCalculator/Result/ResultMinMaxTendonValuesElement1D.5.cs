/*
 * Finds, for each tendon element and each load-case key, the entry with the lowest and the highest
 * mean stress, and publishes the results into elementValues. CollectMinMaxTendonValues builds
 * separate min and max dictionaries, keyed by load-case key and then by element id. It then copies
 * the chosen entries into elementValues as lists of one or two items. IntegrateUpToNode supplies
 * the distance along an element's chain, measured at the element midpoint. Each stored entry
 * records that distance, and ties between equal values are settled by comparing the points it
 * gives.
 */
using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Linq;
using System.Collections.Generic;
using CI.BasicTypes;
using CI.Common;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	partial class ResultMinMaxTendonValuesElement1D
	{
        /// <summary>
        /// Always returns true. For each data element, the tendon is matched by id, and its
        /// TendonRangeSource supplies the active strain used for every stress evaluation; when
        /// tendonData has no source for the tendon, a default TendonRangeSource is used instead.
        /// Only tendons whose id appears in both the min and the max dictionaries reach
        /// elementValues.
        /// </summary>
        private bool CollectMinMaxTendonValues(IEnumerable<ITendon2D> tendons2d, List<DataElement1D> dataElement1Ds, List<MinMaxTendonInput> valuesInLoadCases, IDictionary<ITendon2D, TendonRangeSource> tendonData)
        {
            var res = tendons2d as ITendon2D[] ?? tendons2d.ToArray();
            var minValues = new Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>>();
            var maxValues = new Dictionary<Element1DValue, IDictionary<int, MinMaxTendonValue1D>>();

            foreach (var currentelement1D in dataElement1Ds)
            {
                // Tendons and FEM elements share ids, so the element's id selects its tendon.
                var tendon = res.FirstOrDefault(x => x.Id == currentelement1D.Element1D.Id);
                int currEleId = tendon.Id;
                if (!tendonData.TryGetValue(tendon, out TendonRangeSource tendonTen))
                {
                    tendonTen = new TendonRangeSource();
                }

                // NaN marks the distance as not yet computed. It is filled at most once per
                // element, on the first branch that needs it, and then reused for every key.
                double effectiveLength = double.NaN;

                foreach (var item2 in valuesInLoadCases)
                {
                    // One mean stress per load-case key, evaluated with the tendon's active
                    // strain.
                    float val = currentelement1D.Element1D.SigmaMean(item2.Key, tendonTen.ActiveStrain);

                    if (!minValues.TryGetValue(item2.Key, out IDictionary<int, MinMaxTendonValue1D> dictionary))
                    {
                        dictionary = new Dictionary<int, MinMaxTendonValue1D>();
                        minValues.Add(item2.Key, dictionary);
                    }

                    // With no entry stored yet, the new value wins straight away.
                    bool processed = !dictionary.ContainsKey(currEleId);
                    if (!processed)
                    {
                        // A stored entry that is larger than the new value is tagged as Max, and
                        // processed is set so the new value replaces it in this dictionary.
                        if (dictionary[currEleId].ActiveValue > val)
                        {
                            dictionary[currEleId].SelParameter = MinMax.Max;
                            processed = true;
                        }
                        else if (dictionary[currEleId].ActiveValue == val)
                        {
                            // On an exact tie, the new value replaces the stored one only if its
                            // boundary point, at the element midpoint, counts as greater than the
                            // point rebuilt from the stored entry's begin coordinate and vector.
                            if(double.IsNaN(effectiveLength))
                            {
                                effectiveLength = IntegrateUpToNode(currentelement1D.Element1D.Id, 0.5);
                            }
                            var activeBoundaryPoint = DRDCalculationTools.CalculatePoint3D(tendon, effectiveLength);

                            var coord = DRDCalculationTools.CalculatePoint3D(dictionary[currEleId].ActiveBeginCoordinate, dictionary[currEleId].ActiveBeginVector);

                            if (DRDCalculationTools.IsCoordinateGreater(activeBoundaryPoint, coord, currentelement1D.Element1D.Id, dictionary[currEleId].ActiveBoundary))
                            {
                                dictionary[currEleId].SelParameter = MinMax.Max;
                                processed = true;
                            }
                        }
                    }

                    // Records whether this value became the new minimum, so the max side can reuse
                    // the same object instead of creating a second one.
                    bool minMaxSelected = false;
                    if (processed)
                    {
                        if (double.IsNaN(effectiveLength))
                        {
                            effectiveLength = IntegrateUpToNode(currentelement1D.Element1D.Id, 0.5);
                        }
                        // Every new entry is created at half the element's length along its chain
                        // and starts tagged Min.
                        var tendonData1 = new MinMaxTendonValue1D(tendon, MinMax.Min, effectiveLength, val,
                            item2.Precision, item2.Key, currentelement1D.Element1D.Id, 0, increment);
                        dictionary[currEleId] = tendonData1;
                        minMaxSelected = true;
                    }

                    if (!maxValues.TryGetValue(item2.Key, out IDictionary<int, MinMaxTendonValue1D> dictionary1))
                    {
                        dictionary1 = new Dictionary<int, MinMaxTendonValue1D>();
                        maxValues.Add(item2.Key, dictionary1);
                    }
                    // The max dictionary mirrors the min logic with the comparisons reversed. A
                    // stored entry smaller than the new value is retagged Min and then replaced.
                    processed = !dictionary1.ContainsKey(currEleId);
                    if (!processed)
                    {
                        if (dictionary1[currEleId].ActiveValue < val)
                        {
                            dictionary1[currEleId].SelParameter = MinMax.Min;
                            processed = true;
                        }
                        else if (dictionary1[currEleId].ActiveValue == val)
                        {
                            if (double.IsNaN(effectiveLength))
                            {
                                effectiveLength = IntegrateUpToNode(currentelement1D.Element1D.Id, 0.5);
                            }
                            var activeBoundaryPoint = DRDCalculationTools.CalculatePoint3D(tendon, effectiveLength);

                            var coord = DRDCalculationTools.CalculatePoint3D(dictionary1[currEleId].ActiveBeginCoordinate, dictionary1[currEleId].ActiveBeginVector);

                            if (DRDCalculationTools.IsCoordinateGreater(activeBoundaryPoint, coord, currentelement1D.Element1D.Id, dictionary1[currEleId].ActiveBoundary))
                            {
                                dictionary1[currEleId].SelParameter = MinMax.Min;
                                processed = true;
                            }
                        }
                    }

                    // For example, first value 10 for element 5: both dictionaries are empty, so
                    // one object tagged MinMax is stored on both sides. Next value 12 under the
                    // same key: the min side keeps 10. The max side retags the shared object as
                    // Min and stores a new Max entry for 12.
                    if (processed)
                    {
                        if (minMaxSelected)
                        {
                            dictionary[currEleId].SelParameter = MinMax.MinMax;
                            // Both dictionaries now hold the same object, which the later equality
                            // check detects.
                            dictionary1[currEleId] = dictionary[currEleId];
                        }
                        else
                        {
                            if (double.IsNaN(effectiveLength))
                            {
                                effectiveLength = IntegrateUpToNode(currentelement1D.Element1D.Id, 0.5);
                            }
                            var tendonData1 = new MinMaxTendonValue1D(tendon, MinMax.Max, effectiveLength, val,
                               item2.Precision, item2.Key, currentelement1D.Element1D.Id, 0, increment);
                            dictionary1[currEleId] = tendonData1;
                        }
                    }
                }
            }
            // elementValues is reset per key, so entries from an earlier run under the same key
            // are dropped before the new results are written.
            foreach ( var item2 in valuesInLoadCases)
            {
                if (!elementValues.TryGetValue(item2.Key, out IDictionary<int, IList<MinMaxTendonValue1D>> dictionary))
                {
                    dictionary = new Dictionary<int, IList<MinMaxTendonValue1D>>();
                    elementValues.Add(item2.Key, dictionary);
                }
                else
                {
                    dictionary.Clear();
                }

                if (minValues.ContainsKey(item2.Key) && maxValues.ContainsKey(item2.Key))
                {
                    var dictionary1 = minValues[item2.Key];
                    var dictionary2 = maxValues[item2.Key];
                    foreach (var tendon in tendons2d)
                    {
                        int elementId = tendon.Id;
                        if (dictionary1.ContainsKey(elementId) && dictionary2.ContainsKey(elementId))
                        {
                            // An equal entry on both sides means one value is both the minimum and
                            // the maximum. It is published once, tagged MinMax.
                            if (dictionary1[elementId] == dictionary2[elementId])
                            {
                                dictionary1[elementId].SelParameter = MinMax.MinMax;

                                dictionary[elementId] = new List<MinMaxTendonValue1D> { dictionary1[elementId] };

                            }
                            else
                            {
                                // Otherwise the list always puts the minimum first and the maximum
                                // second.
                                dictionary[elementId] = new List<MinMaxTendonValue1D> { dictionary1[elementId], dictionary2[elementId] };
                            }
                        }
                    }
                }
            }

            return true;
        }

		/// <summary>
		/// Returns the distance from the start of the element group containing the element to a
		/// point at the given fraction of that element's length. For example, with element lengths
		/// 2, 3 and 4 and the third element at 0.5, the result is 2 + 3 + 0.5 × 4 = 7.
		/// </summary>
		private double IntegrateUpToNode(int effectiveElementId, double length)
		{
			foreach (var item in drdResult.AnalysisModel.Element1Ds)
			{
				if (item.Value.Any(x => x.Id == effectiveElementId))
				{
					// Accumulates the lengths of the elements that come before the target, in
					// enumeration order.
					double length2 = 0.0;
					foreach (IFemElement1D item2 in item.Value)
					{
						if (item2.Id == effectiveElementId)
						{
							return length2 + (length * item2.Length);
						}

						length2 += item2.Length;
					}
				}
			}
			// When no group contains the id, NaN is returned. The caller's NaN check then treats
			// the distance as not yet computed and calls this method again.
			return double.NaN;
		}
	}
}
