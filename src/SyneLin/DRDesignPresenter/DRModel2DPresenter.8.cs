/*
 * Turns member-keyed lists of internal force entries into demand ratios for a 2D model, and picks
 * out extreme force entries for labelling. Results are grouped by member and then by force ID, and
 * only IDs 0, 2 and 4 are handled. CollectMemberExtremes finds each member's minimum and maximum
 * entry per ID through TryGetExtremeForces. SelectInternalForces either copies whole lists,
 * returns those member extremes, or trims them to the entries that are extreme across all members.
 * ComputeDemandRatios uses that global selection, takes the largest absolute value per ID and
 * divides it into a model value scaled by the setup.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Returns one ratio per force ID that still has entries after the global selection. IDs
        /// with no remaining entries get no key. A non-empty list under an ID other than 0, 2 or 4
        /// throws NotSupportedException.
        /// </summary>
        private static IDictionary<int, double> ComputeDemandRatios(IDRModel2D model, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>> InternalforcesDictionary, System.Collections.Generic.IList<int> IDs, DRModel2DPresenterSetup setup)
        {
            System.Collections.Generic.Dictionary<int, double> dictionary = new System.Collections.Generic.Dictionary<int, double>();
            // GlobalExtreme leaves each member with only the entries that are the minimum or
            // maximum over all members. Most members therefore end up with empty lists for an ID,
            // and the Count check below skips those.
            IDictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> dictionary2 = SyneLin.DRDesignPresenter.DRModel2DPresenter.SelectInternalForces(InternalforcesDictionary, IDs, LabelInternalForces.GlobalExtreme);
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>>> enumerator = dictionary2.GetEnumerator();
            double num = double.NaN;
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                if (current.Value != null && current.Value.Count > 0)
                {
                    System.Collections.Generic.IList<MemberInternalForce> internalForces = null;
                    foreach (int item in IDs)
                    {
                        if (current.Value.TryGetValue(item, out internalForces))
                        {
                            if (internalForces.Count > 0)
                            {
                                switch (item)
                                {
                                    case 0:
                                        // The ratio uses the largest absolute value, so a
                                        // most-negative force counts by its magnitude.
                                        num = internalForces.Max((MemberInternalForce i) => System.Math.Abs(i.Nd));
                                        break;
                                    case 2:
                                        num = internalForces.Max((MemberInternalForce i) => System.Math.Abs(i.TauVd));
                                        break;
                                    case 4:
                                        num = internalForces.Max((MemberInternalForce i) => System.Math.Abs(i.MyEdd));
                                        break;
                                    default:
                                        throw new System.NotSupportedException("BuildN2RInclUserFactors");
                                }
                                double result = 0;
                                // Keeps the largest magnitude seen for the ID across members. For
                                // example, if member A gives 120 and member B gives 80, the ID
                                // stays at 120 whichever member is visited first.
                                if (dictionary.TryGetValue(item, out result))
                                {
                                    dictionary[item] = System.Math.Max(result, num);
                                }
                                else
                                {
                                    dictionary[item] = num;
                                }
                            }
                        }
                    }
                }
            }


            // GetIMethod is read with useCheckValue set, and its result is the numerator of every
            // ratio.
            double value = model.GetIMethod(useCheckValue: true);
            // The scale is 0.1 without a setup, and otherwise 0.1 times NRelFactorMin, so an
            // NRelFactorMin of 2 gives 0.2.
            double num2 = ((setup != null) ? (0.1 * setup.NRelFactorMin) : 0.1);
            // Iterates over a copy because assigning into dictionary while enumerating it directly
            // would throw InvalidOperationException.
            foreach (System.Collections.Generic.KeyValuePair<int, double> item2 in dictionary.ToDictionary((System.Collections.Generic.KeyValuePair<int, double> u) => u.Key, (System.Collections.Generic.KeyValuePair<int, double> u) => u.Value))
            {
                // Magnitudes under 1E-06 give NaN instead of a huge or infinite ratio.
                if (System.Math.Abs(item2.Value) < 1E-06)
                {
                    dictionary[item2.Key] = double.NaN;
                }
                else
                {
                    // For example, with a value of 50, a largest magnitude of 200 and no setup,
                    // the ratio is 0.1 * (50 / 200) = 0.025.
                    dictionary[item2.Key] = num2 * (value / item2.Value);
                }
            }

            return dictionary;

        }
        /// <summary>
        /// Shapes the member-keyed force lists into member, then ID, then entries, according to the
        /// label mode. Auto, an empty Section result and any mode not listed in the switch give
        /// null.
        /// </summary>
        private static IDictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> SelectInternalForces(IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>> InternalforcesDictionary, System.Collections.Generic.IList<int> IDs, LabelInternalForces LabelInternalForces)
        {
            if (LabelInternalForces == LabelInternalForces.Auto)
            {
                return null;
            }

            System.Collections.Generic.Dictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> dictionary = new System.Collections.Generic.Dictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>>();
            switch (LabelInternalForces)
            {
                case LabelInternalForces.Section:
                    {
                        System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.IList<MemberInternalForce>>> enumerator = InternalforcesDictionary.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            var current5 = enumerator.Current;
                            System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<MemberInternalForce>> dictionary6 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<MemberInternalForce>>();
                            System.Collections.Generic.IEnumerator<int> enumerator2 = IDs.GetEnumerator();
                            while (enumerator2.MoveNext())
                            {
                                int current6 = enumerator2.Current;
                                // Each ID gets its own copy of the member's full list, so editing
                                // one ID's list leaves the other IDs and the input untouched.
                                // Duplicate IDs make Add throw ArgumentException.
                                dictionary6.Add(current6, current5.Value.ToList());
                            }

                            dictionary.Add(current5.Key, dictionary6);
                        }

                        break;
                    }
                case LabelInternalForces.MemberExtrem:
                    return CollectMemberExtremes(InternalforcesDictionary, IDs);
                case LabelInternalForces.LocalExtreme:
                    throw new System.NotSupportedException("PresentationDataSource.Get_N_V_My_aEnvelop");
                case LabelInternalForces.GlobalExtreme:
                    {
                        // Starts from each member's own minimum and maximum per ID, then narrows
                        // those to the minimum and maximum over all members.
                        IDictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> dictionary3 = CollectMemberExtremes(InternalforcesDictionary, IDs);
                        if (dictionary3 != null)
                        {
                            System.Collections.Generic.IEnumerator<int> enumerator = IDs.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                int current = enumerator.Current;
                                // Pools the per-member extremes for this ID so that the global
                                // minimum and maximum can be chosen from them.
                                System.Collections.Generic.List<MemberInternalForce> list = new System.Collections.Generic.List<MemberInternalForce>();
                                System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>>> enumerator2 = dictionary3.GetEnumerator();
                                while (enumerator2.MoveNext())
                                {
                                    var current2 = enumerator2.Current;
                                    System.Collections.Generic.IList<MemberInternalForce> value2 = null;
                                    if (current2.Value.TryGetValue(current, out value2))
                                    {
                                        list.AddRange(value2);
                                    }
                                }

                                // Returns false when no member has entries for the ID, or when the
                                // ID is not 0, 2 or 4. In that case the member lists for that ID
                                // are left as they are.
                                if (!TryGetExtremeForces(list, current, out var mi, out var mx))
                                {
                                    continue;
                                }

                                enumerator2 = dictionary3.GetEnumerator();
                                while (enumerator2.MoveNext())
                                {
                                    var current3 = enumerator2.Current;
                                    System.Collections.Generic.IList<MemberInternalForce> value3 = null;
                                    if (!current3.Value.TryGetValue(current, out value3))
                                    {
                                        continue;
                                    }

                                    // Walks backwards so that RemoveAt does not shift entries
                                    // still waiting to be checked. Only entries equal to the
                                    // global minimum or maximum survive, and a member holding
                                    // neither keeps an empty list under the ID.
                                    for (int num4 = value3.Count - 1; num4 >= 0; num4--)
                                    {
                                        if (value3[num4] != mi && value3[num4] != mx)
                                        {
                                            value3.RemoveAt(num4);
                                        }
                                    }
                                }
                            }

                            return dictionary3;
                        }

                        break;
                    }
            }

            if (dictionary.Count <= 0)
            {
                return null;
            }

            return dictionary;
        }

        /// <summary>
        /// For every member key, builds a map from each ID to a list holding that member's minimum
        /// and maximum entry. IDs for which TryGetExtremeForces fails are left out, but the member
        /// key is always added, possibly with an empty map. Duplicate IDs make Add throw
        /// ArgumentException.
        /// </summary>
        private static IDictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> CollectMemberExtremes(IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>> InternalforcesDictionary, System.Collections.Generic.IList<int> IDs)
        {
            System.Collections.Generic.Dictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>> dictionary = new System.Collections.Generic.Dictionary<int, IDictionary<int, System.Collections.Generic.IList<MemberInternalForce>>>();
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.IList<MemberInternalForce>>> enumerator = InternalforcesDictionary.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<MemberInternalForce>> dictionary2 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<MemberInternalForce>>();
                System.Collections.Generic.IEnumerator<int> enumerator2 = IDs.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    int current2 = enumerator2.Current;
                    if (TryGetExtremeForces(current.Value, current2, out var mi, out var mx))
                    {
                        System.Collections.Generic.List<MemberInternalForce> list = new System.Collections.Generic.List<MemberInternalForce>();
                        if (!list.Contains(mi))
                        {
                            list.Add(mi);
                        }

                        // When one entry is both the minimum and the maximum, as in a single-entry
                        // list, this check keeps it from appearing twice.
                        if (!list.Contains(mx))
                        {
                            list.Add(mx);
                        }

                        dictionary2.Add(current2, list);
                    }
                }

                dictionary.Add(current.Key, dictionary2);
            }

            return dictionary;
        }

        /// <summary>
        /// Picks the entries with the largest and smallest NEd, VEd or MEdy for IDs 0, 2 and 4
        /// respectively. Ties resolve to the earliest entry in the collection, because OrderBy and
        /// OrderByDescending are stable sorts.
        /// </summary>
        private static bool TryGetExtremeForces(System.Collections.Generic.IList<MemberInternalForce> internalForcesCollection, int ID, out MemberInternalForce mi, out MemberInternalForce mx)
        {
            mi = null;
            mx = null;
            // Any other ID matches no case, leaving both outputs null, so the method returns
            // false.
            switch (ID)
            {
                case 0:
                    // FirstOrDefault yields null on an empty collection, and the null then makes
                    // the method return false.
                    mx = internalForcesCollection.OrderByDescending((MemberInternalForce u) => u.NEd).FirstOrDefault();
                    mi = internalForcesCollection.OrderBy((MemberInternalForce u) => u.NEd).FirstOrDefault();
                    break;
                case 2:
                    mx = internalForcesCollection.OrderByDescending((MemberInternalForce u) => u.VEd).FirstOrDefault();
                    mi = internalForcesCollection.OrderBy((MemberInternalForce u) => u.VEd).FirstOrDefault();
                    break;
                case 4:
                    mx = internalForcesCollection.OrderByDescending((MemberInternalForce u) => u.MEdy).FirstOrDefault();
                    mi = internalForcesCollection.OrderBy((MemberInternalForce u) => u.MEdy).FirstOrDefault();
                    break;
            }

            // Returns true only when both a minimum and a maximum entry were found.
            if (mi != null)
            {
                return mx != null;
            }


            return false;
        }
    }

}
