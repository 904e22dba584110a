/*
 * Collects, for each result definition and reinforcement index, the extreme values found on 1D
 * elements and stores them in the elementValues field. FillMinMaxValues scans each data element
 * once and reads one value for each DefDirMinMax through its ValueGetter and the reinforcement's
 * ValueSelector. For each definition and reinforcement it keeps two running winners, one chosen
 * with MaterialUtils.IsGreater and one with IsLess, and it settles ties by distance through
 * DRDCalculationTools.IsCloser. Positions along a member come from AccumulateValueUntilElement,
 * which walks the node-load beam chains of calculationResult.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
    internal partial class ResultMinMaxValuesElement1D
    {
        /// <summary>
        /// Always returns true. The xStrains and xStrainNodal maps are local and rebuilt on each
        /// call. Only elementValues entries for the given definitions are replaced, so definitions
        /// not in defDirMinMaxs keep their earlier results.
        /// </summary>
        private bool FillMinMaxValues(IEnumerable<IReinforcement> reinforcements, List<DataElement1D> data, List<DefDirMinMax> defDirMinMaxs, IDictionary<IReinforcement, ValueSelector> valueSelectors)
        {
            var reinfMaterial = reinforcements.ToList();
            var xStrains = new Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>>();
            var xStrainNodal = new Dictionary<Element1DValue, IDictionary<int, MinMaxValue1D>>();
            foreach (var dataElement1D in data)
            {
                var d = dataElement1D.Member1D;
                // Each member is matched to the first reinforcement that references the same
                // Member1D. Its Index keys both maps, so reinforcements sharing an Index share one
                // slot.
                IReinforcement reinforcement = reinfMaterial.FirstOrDefault(x => x.Member1D == d);
                var reinforcementIndex = reinforcement.Index;
                // Reinforcements without a selector read their values through a default
                // ValueSelector.
                if (!valueSelectors.TryGetValue(reinforcement, out var valueSelector))
                {
                    valueSelector = new ValueSelector();
                }
                // NaN marks the position as not yet computed. It is computed at most once per
                // element and shared by all definitions, unless the lookup itself returns NaN.
                var position = double.NaN;
                foreach (DefDirMinMax defDir in defDirMinMaxs)
                {
                    float value = defDir.ValueGetter(dataElement1D, valueSelector);
                    if (!xStrains.TryGetValue(defDir.Definition, out var xMinMaxstrains1D))
                    {
                        xMinMaxstrains1D = new Dictionary<int, MinMaxValue1D>();
                        xStrains[defDir.Definition] = xMinMaxstrains1D;
                    }

                    // A missing entry counts as a win, so the first element seen for an index
                    // always becomes the stored record.
                    bool updated = !xMinMaxstrains1D.ContainsKey(reinforcementIndex);
                    if (!updated)
                    {
                        var current = xMinMaxstrains1D[reinforcementIndex];
                        // Only a strict win or an exact tie goes further. On a tie, IsCloser
                        // compares the new element's mid-length point with the stored record's
                        // point to decide which record stays.
                        if (MaterialUtils.IsGreater(current.Value, value, defDir.LoadEffect))
                        {
                            // The displaced record may still be held by xStrainNodal, so it is
                            // relabeled Max to match the role it keeps there.
                            current.SetValue(MinMax.Max);
                            updated = true;
                        }
                        else if (MaterialUtils.IsEqual(current.Value, value, defDir.LoadEffect))
                        {
                            if (double.IsNaN(position))
                            {
                                position = AccumulateValueUntilElement(d.Id, 0.5);
                            }
                            var reinforcementPoint = DRDCalculationTools.GetPoint(reinforcement, position);
                            var currentPoint = DRDCalculationTools.GetPoint(current.Reinforcement, current.Position);
                            if (DRDCalculationTools.IsCloser(reinforcementPoint, currentPoint, d.Id, current.ElementId))
                            {
                                current.SetValue(MinMax.Max);
                                updated = true;
                            }
                        }
                    }

                    // Tracks whether a new record went into xStrains for this element and
                    // definition, so that a win in xStrainNodal in the same pass can reuse the
                    // same object.
                    bool minCreated = false;
                    if (updated)
                    {
                        if (double.IsNaN(position))
                        {
                            position = AccumulateValueUntilElement(d.Id, 0.5);
                        }
                        xMinMaxstrains1D[reinforcementIndex] = new MinMaxValue1D(reinforcement, MinMax.Min, position, value, defDir.LoadEffect, defDir.Definition, d.Id, 0, increment);
                        minCreated = true;
                    }

                    if (!xStrainNodal.TryGetValue(defDir.Definition, out var xMinMaxstrains2D))
                    {
                        xMinMaxstrains2D = new Dictionary<int, MinMaxValue1D>();
                        xStrainNodal[defDir.Definition] = xMinMaxstrains2D;
                    }

                    // The same scan is repeated for the opposite extreme using IsLess, and records
                    // created here are tagged Max.
                    updated = !xMinMaxstrains2D.ContainsKey(reinforcementIndex);
                    if (!updated)
                    {
                        var current = xMinMaxstrains2D[reinforcementIndex];
                        if (MaterialUtils.IsLess(current.Value, value, defDir.LoadEffect))
                        {
                            // A record displaced here may still be the xStrains winner, so it is
                            // retagged Min.
                            current.SetValue(MinMax.Min);
                            updated = true;
                        }
                        else if (MaterialUtils.IsEqual(current.Value, value, defDir.LoadEffect))
                        {
                            if (double.IsNaN(position))
                            {
                                position = AccumulateValueUntilElement(d.Id, 0.5);
                            }
                            var reinforcementPoint = DRDCalculationTools.GetPoint(reinforcement, position);
                            var currentPoint = DRDCalculationTools.GetPoint(current.Reinforcement, current.Position);
                            if (DRDCalculationTools.IsCloser(reinforcementPoint, currentPoint, d.Id, current.ElementId))
                            {
                                current.SetValue(MinMax.Min);
                                updated = true;
                            }
                        }
                    }

                    if (updated)
                    {
                        // When one element wins both extremes, as the first element seen for an
                        // index always does, one shared object tagged MinMax fills both slots. The
                        // ReferenceEquals test below depends on this sharing.
                        if (minCreated)
                        {
                            xMinMaxstrains1D[reinforcementIndex].SetValue(MinMax.MinMax);
                            xMinMaxstrains2D[reinforcementIndex] = xMinMaxstrains1D[reinforcementIndex];
                        }
                        else
                        {
                            if (double.IsNaN(position))
                            {
                                position = AccumulateValueUntilElement(d.Id, 0.5);
                            }
                            xMinMaxstrains2D[reinforcementIndex] = new MinMaxValue1D(reinforcement, MinMax.Max, position, value, defDir.LoadEffect, defDir.Definition, d.Id, 0, increment);
                        }
                    }
                }
            }
            foreach (var defDir in defDirMinMaxs)
            {
                // An existing inner dictionary for a definition is cleared rather than replaced,
                // so anything holding that dictionary sees the new contents.
                if (elementValues.TryGetValue(defDir.Definition, out var keyValuePairs))
                {
                    keyValuePairs.Clear();
                }
                else
                {
                    keyValuePairs = new Dictionary<int, IList<MinMaxValue1D>>();
                    elementValues[defDir.Definition] = keyValuePairs;
                }

                if (xStrains.ContainsKey(defDir.Definition))
                {
                    if (xStrainNodal.ContainsKey(defDir.Definition))
                    {
                        var dic = xStrains[defDir.Definition];
                        var dic2 = xStrainNodal[defDir.Definition];
                        // Only reinforcements with an entry in both maps get a list. A shared
                        // record yields a single item tagged MinMax; otherwise the xStrains record
                        // comes first and the xStrainNodal record second.
                        foreach (var reinforcement in reinforcements)
                        {
                            var i = reinforcement.Index;
                            if (dic.ContainsKey(i))
                            {
                                if (dic2.ContainsKey(i))
                                {
                                    if (ReferenceEquals(dic[i], dic2[i]))
                                    {
                                        dic[i].SetValue(MinMax.MinMax);
                                        keyValuePairs[i] = new List<MinMaxValue1D>() { dic[i] };
                                    }
                                    else
                                    {
                                        keyValuePairs[i] = new List<MinMaxValue1D>() { dic[i], dic2[i] };
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the distance from the start of the beam chain holding targetId to a point inside
        /// that element: the lengths of all earlier elements plus factor times its own length. For
        /// example, lengths 2, 3 and 4 with the third element as target and factor 0.5 give 2 + 3 +
        /// 2 = 7. Only the first chain containing the id is used, and NaN is returned when no chain
        /// contains it.
        /// </summary>
        private double AccumulateValueUntilElement(int targetId, double factor)
        {
            foreach (var item in calculationResult.GetNodeLoad().BeamsElements)
            {
                if (item.Value.Any(_ => _.Id == targetId))
                {
                    double sum = 0;
                    foreach (var l in item.Value)
                    {
                        if (l.Id == targetId)
                        {
                            sum += factor * l.Length;
                            return sum;
                        }
                        sum += l.Length;
                    }
                }
            }
            return double.NaN;
        }

        Point GetElementPoint(AnalysisModel.IFemElement2D element)
        {
            // Points and a vertex lookup keyed by Index are rebuilt on every call. ToDictionary
            // throws if two vertices share an Index, and vertices that are not IPoint3D map to
            // null.
            var points = calculationResult.GetNodeLoad().GetNodePoints3D();
            var vertices = calculationResult.GetNodeLoad().Vertices.ToDictionary(x => x.Index, x => x as IPoint3D);
            return DRDCalculationTools.Get2DPosition(element, points, vertices);
        }
    }
}
