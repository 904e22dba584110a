/*
 * Derives secondary internal forces on a 1D member by subtracting the member's primary forces from
 * total forces sampled at relative positions along it. Both public methods look up the member's
 * primary forces and positions in dictionaries keyed by member, and produce nothing when the
 * member is absent. The current overload merges total and primary positions into one ordered list,
 * pairing coincident stations. It then subtracts the primary force, read directly or interpolated
 * between neighbours, from each total force. The obsolete overload first normalises the total
 * lists in place through PreparePositions and then gets a primary value for each station through
 * Lerp. The private helpers compare positions with small tolerances to detect doubled stations.
 */
using CI.Analysis;
using CI.Common;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Do diference between total and primary forces to get secondary forces group on member
        /// <paramref name="member"/>
        /// </summary>
        [Obsolete]
        public static IList<IInternalForce> SecondaryForces(IMember1D member,
            IDictionary<IMember1D, IList<IInternalForce>> primaryForces,
            IDictionary<IMember1D, IList<double>> primaryPositionss, IList<IInternalForce> totals,
            IList<double> totalPositions)
        {
            IList<IInternalForce> forces = new List<IInternalForce>();
            IList<IInternalForce> prim = null;

            // PreparePositions changes the caller's totals and totalPositions in place: positions
            // are clamped to 0..1 and doubled stations at the start and end are dropped, so both
            // lists may come back shorter.
            PreparePositions(totals, totalPositions);

            // A member with no primary results yields an empty list; the indexer below then
            // expects primaryPositionss to hold the same keys as primaryForces.
            if (!primaryForces.TryGetValue(member, out prim))
                return forces;
            IList<double> primaryPositions = primaryPositionss[member];
            InternalForce internalForce = null;

            int oldIndex = 0;
            int indexPos = 0;
            double chord;
            int indexTp = 0;
            // The loop stops one short of the last total, and the extra add at the second-to-last
            // step covers it. If fewer than two totals remain after preparation, the result is
            // empty.
            for (int i = 0; i < totals.Count - 1; i++)
            {
                // isBefore is true when this station and the next coincide within 0.0001, marking
                // the first entry of a doubled station.
                bool isBefore = GetIsBefore(i, totalPositions);
                var ift = totals[i] as InternalForce;
                var tp = totalPositions[i];
                // indexPos receives the index of the member segment at the station, after the
                // position is passed through ToCrossSectionX.
                ISegment3D seg = member.GetPointAt(tp.ToCrossSectionX(), out chord, out indexPos);
                // A new subtraction is made only while the station stays on the same segment as
                // the previous one. When the segment index changes, internalForce keeps its
                // previous value and that value is added again. With oldIndex starting at 0, the
                // first station gets a value only on segment 0.
                if (indexPos == oldIndex)
                {
                    var ifp = Lerp(prim, primaryPositions, tp, isBefore);
                    internalForce = Substract(ift, ifp);
                }

                forces.Add(internalForce);

                // On the second-to-last iteration the same result is added once more to cover the
                // last total.
                if (i == totals.Count - 2)
                { //pridat posledni
                    forces.Add(internalForce);
                }

                oldIndex = indexPos;
            }
            return forces;
        }

        /// <summary>
        /// Returns false with empty outputs when the member has no primary results. Otherwise it
        /// returns true with one secondary force per total station, in order, with positions copied
        /// from totalPositions.
        /// </summary>
        public static bool SecondaryForces(IMember1D member,
            IDictionary<IMember1D, IList<IInternalForce>> allPrimaryForces,
            IDictionary<IMember1D, IList<double>> allPrimaryPositions, IList<IInternalForce> totalForces,
            IList<double> totalPositions,
            out IList<IInternalForce> secondaryForces, out IList<double> secondaryPositions)
        {
            IList<IInternalForce> prim = null;
            secondaryForces = new List<IInternalForce>();
            secondaryPositions = new List<double>();

            IList<double> primaryPositions;
            var allok = false;
            if (allPrimaryForces.TryGetValue(member, out prim)) //get primary reslts on member
            {
                allok = true;
                primaryPositions = allPrimaryPositions[member];
                // Relative positions are multiplied by the chord, so the 0.0001 tolerances below
                // compare lengths rather than fractions.
                double chord = member.GetChord();

                var positions = new List<MergedPos>();

                // Each total station starts as an entry with Fake set. Only Fake entries produce
                // output later; entries inserted for primary-only stations have Fake false and
                // only shift the merge scan.
                for (int i = 0; i < totalPositions.Count; i++)
                {

                    positions.Add(new MergedPos()
                    {
                        Position = totalPositions[i],
                        TotalIndex = i,
                        PrimaryIndex = -1,
                        Fake = true
                    });

                }

                // minT is the last merged entry already passed, so each primary station resumes
                // scanning after it. The merge relies on both position lists being in ascending
                // order.
                var minT = -1;
                //merge 2 list of positions 
                for (int i = 0; i < primaryPositions.Count; i++)
                {
                    var primPos = primaryPositions[i] * chord;
                    var f1IsPrim = false;
                    var f2Prim = double.NaN;
                    // f1IsPrim marks a doubled primary station, where this and the next primary
                    // position coincide.
                    if (i < primaryPositions.Count - 1)
                    {
                        f2Prim = primaryPositions[i + 1] * chord;
                        if (IsEqual(primPos, f2Prim, 0.0001))
                            f1IsPrim = true;
                    }

                    for (int j = minT + 1; j < positions.Count; j++)
                    {

                        var position = positions[j].Position * chord;
                        var isF2 = false;
                        var f2 = double.NaN;
                        // isF2 marks the same doubling on the merged side, where entry j and j + 1
                        // coincide.
                        if (j < positions.Count - 1)
                        {
                            f2 = positions[j + 1].Position * chord;
                            if (IsEqual(position, f2, 0.0001))
                            {
                                isF2 = true;
                            }
                        }


                        // For a matching station there are four cases. Doubled on both sides: i
                        // goes to entry j and i + 1 to entry j + 1. Doubled only in primary: a
                        // non-Fake entry carrying i + 1 is inserted after j. Doubled only in
                        // totals: both entries take i. Otherwise entry j takes i. Advancing i and
                        // j here skips the partner already handled.
                        if (IsEqual(position, primPos, 0.0001))//if same position
                        {
                            if (f1IsPrim)//next in primary is the same
                            {
                                if (isF2)//next in total is same too 
                                {
                                    positions[j].PrimaryIndex = i;
                                    positions[j + 1].PrimaryIndex = i + 1;
                                    j++;
                                    i++;
                                }
                                else
                                {
                                    positions[j].PrimaryIndex = i;
                                    positions.Insert(j + 1, new MergedPos()
                                    {
                                        Position = positions[j].Position,
                                        TotalIndex = positions[j].TotalIndex,
                                        PrimaryIndex = i + 1,
                                        Fake = false
                                    });
                                    i++;
                                    j++;
                                }
                            }
                            else
                            {
                                if (isF2)
                                {
                                    positions[j].PrimaryIndex = i;
                                    positions[j + 1].PrimaryIndex = i;
                                    j++;
                                }
                                else
                                {
                                    positions[j].PrimaryIndex = i;
                                }
                            }



                            minT = j;
                            break;
                        }
                        else if (IsLessThan(position, primPos, 0.0001))//position of primary is greater, continue with next position
                        {
                            minT = j;
                        }
                        else //no position is smaller, position not exists
                        {
                            // The merged entry lies beyond the primary station, so a non-Fake
                            // entry for it is inserted first. For a doubled primary station, the
                            // entry for i + 1 is inserted at the same index, ahead of the one for
                            // i. A primary station past every merged entry reaches neither branch
                            // and is not inserted.
                            positions.Insert(j, new MergedPos()
                            {
                                Position = primaryPositions[i],
                                TotalIndex = -1,
                                PrimaryIndex = i,
                                Fake = false
                            });
                            if (f1IsPrim)
                            {
                                positions.Insert(j, new MergedPos()
                                {
                                    Position = primaryPositions[i + 1],
                                    TotalIndex = -1,
                                    PrimaryIndex = i + 1,
                                    Fake = false
                                });
                                i++;
                                j++;
                            }


                            minT = j;
                            break;
                        }

                    }
                }

                for (int i = 0; i < positions.Count; i++)
                {
                    var mp = positions[i];

                    // Only entries built from total stations produce a secondary force.
                    if (mp.Fake)
                    {
                        InternalForce primInt = null;
                        InternalForce secInt = null;

                        // A primary index set during the merge gives the primary force directly;
                        // otherwise it is interpolated below.
                        if (mp.PrimaryIndex > -1)
                        {
                            primInt = prim[mp.PrimaryIndex] as InternalForce;
                        }
                        else
                        {
                            // Searches for the primary pair strictly bracketing the station. The
                            // fraction is the station's distance from the lower position over the
                            // pair's span: primary at 0.2 and 0.6, station at 0.3, chord 10 gives
                            // (3 - 2) / (6 - 2) = 0.25. With no bracketing pair, the loop reaches
                            // the last index and takes the last primary force.
                            for (int j = 0; j < primaryPositions.Count; j++)
                            {
                                var prehozenePositions = primaryPositions[j] * chord;
                                if (j < primaryPositions.Count - 1)
                                {
                                    var next = primaryPositions[j + 1] * chord;
                                    if (IsLessThan(prehozenePositions, mp.Position * chord, 0.0001) && IsGreaterThan(next, mp.Position * chord, 0.0001))
                                    {
                                        var total1 = prehozenePositions;
                                        var total2 = next;

                                        var vysledek =
                                            (mp.Position * chord - total1) / (total2 - total1);
                                        var secinf = prim[j] as InternalForce;
                                        var sec = prim[j + 1] as InternalForce;
                                        primInt = LerpByPercentage(secinf, Lerp(Substract(sec, secinf), vysledek));
                                        break;
                                    }
                                }
                                else
                                {
                                    primInt = prim[j] as InternalForce;
                                    break;
                                }
                            }
                        }

                        // Every Fake entry is created with its total index set, so this reads the
                        // total force at that station.
                        if (mp.TotalIndex > -1)
                        {
                            secInt = totalForces[mp.TotalIndex] as InternalForce;
                        }
                        else
                        {

                            for (int j = 0; j < totalPositions.Count; j++)
                            {
                                var total1 = totalPositions[j] * chord;
                                if (j < totalPositions.Count - 1)
                                {
                                    var total2 = totalPositions[j + 1] * chord;
                                    if (IsLessThan(total1, mp.Position * chord, 0.0001) && IsGreaterThan(total2, mp.Position * chord, 0.0001))
                                    {
                                        var vysledek =
                                            (mp.Position * chord - total1) / (total2 - total1);
                                        var secinf = totalForces[j] as InternalForce;
                                        var sec = totalForces[j + 1] as InternalForce;
                                        secInt = LerpByPercentage(secinf, Lerp(Substract(sec, secinf), vysledek));
                                        break;
                                    }
                                }
                                else
                                {
                                    secInt = totalForces[j] as InternalForce;
                                    break;
                                }
                            }
                        }

                        // The secondary force is the total minus the primary at the same station.
                        var tt = Substract(secInt, primInt);


                        secondaryForces.Add(tt);
                        secondaryPositions.Add(mp.Position);
                    }
                }


            }

            return allok;
        }

        /// <summary>
        /// Returns true and sets nn to aft when act differs from both neighbours beyond tolerances
        /// of pre * 0.1 and aft * 0.1; otherwise nn stays act. With pre 10, act 20 and aft 11 the
        /// tolerances are 1 and 1.1, so nn becomes 11.
        /// </summary>
        private static bool SmothValue(double pre, double act, double aft, out double nn)
        {
            nn = act;
            var procent1 = pre * 0.1;
            var procent2 = aft * 0.1;
            if (!IsEqual(act, pre, procent1) && !IsEqual(act, aft, procent2))
            {
                nn = aft;

                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when pos is not the last index and its position equals the next within 0.0001.
        /// For [0.5, 0.5, 1], index 0 gives true and index 1 gives false.
        /// </summary>
        private static bool GetIsBefore(int pos, IList<double> totals)
        {
            if (pos < totals.Count - 1)
            {
                var next = totals[pos + 1];
                var first = totals[pos];

                if (first <= next)
                {
                    if (IsEqual(first, next, 0.0001))
                    {
                        return true;
                    }
                }


            }
            return false;

        }

        /// <summary>
        /// Removes from both lists at the same index so they stay aligned; totalPositions must be
        /// at least as long as totals.
        /// </summary>
        private static void PreparePositions(IList<IInternalForce> totals, IList<double> totalPositions)
        {

            //set pozition from 0 to 1
            for (int i = 0; i < totals.Count; i++)
            {
                if (totalPositions[i] > 1)
                {
                    totalPositions[i] = 1.0;
                    continue;
                }
                if (totalPositions[i] < 0)
                {
                    totalPositions[i] = 0;
                    continue;
                }
            }
            // Only one leading duplicate is removed, so [0, 0, 0.5] becomes [0, 0.5] within a
            // tolerance of 0.0005.
            var otol = 0.0005;
            if (totals.Count > 1)
            {
                var first = totalPositions[0];
                var next = totalPositions[1];
                if (IsEqual(first, next, otol))
                {
                    totalPositions.RemoveAt(0);
                    totals.RemoveAt(0);
                }
            }
            //remove doubled positions at the end of the member
            for (int i = totals.Count - 1; i > 0; i--)
            {
                var act = totalPositions[i];
                var pre = totalPositions[i - 1];

                if (act > 0.999)
                {
                    if (IsEqual(act, pre, otol))
                    {
                        totalPositions.RemoveAt(i);
                        totals.RemoveAt(i);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last index of the run of positions equal, within 0.001, to the one at pos.
        /// Each entry is compared with the starting value, not the previous entry. For [0.2, 0.5,
        /// 0.5, 0.8] and pos 1 it returns 2.
        /// </summary>
        private static int GetIndexPositions(IList<double> totalPositions, int pos)
        {
            var acc = 0.001;
            var act = totalPositions[pos];
            for (int i = pos + 1; i < totalPositions.Count; i++)
            {
                if (IsEqual(act, totalPositions[i], acc))
                {
                    pos = i;
                }
                else
                {
                    return pos;
                }
            }
            return pos;
        }

        /// <summary>
        /// Finds the first primary position within limit of totalPosition. At a doubled station it
        /// returns the second index unless before is set. For [0, 0.5, 0.5, 1] and 0.5, before
        /// false gives 2 and before true gives 1. With no match, index is 0 and the result is
        /// false.
        /// </summary>
        private static bool GetIndexAtPosition(IList<double> primaryPositions, double totalPosition, double limit,
            bool before, out int index)
        {
            index = 0;
            for (int i = 0; i < primaryPositions.Count; i++)
            {
                if (IsEqual(primaryPositions[i], totalPosition, limit))
                {
                    if (i < primaryPositions.Count - 1)
                    {
                        if (IsEqual(primaryPositions[i + 1], totalPosition, limit) && !before)
                        {
                            index = i + 1;
                            return true;
                        }
                    }
                    index = i;
                    return true;
                }
            }
            return false;
        }
    }
}
