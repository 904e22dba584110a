/*
 * Turns reduction data for a design member into stored per-member results and per-support
 * summaries. SaveResults places each reduction's two limit positions on one axis along the whole
 * design member and splits that axis at every limit position. For each piece covered by
 * reductions, it sums their linearly varying values into one zone, then writes the zone through
 * SaveResultsToMember at its start, at its end and at each member joint inside it.
 * SaveResultsToSupport reads back the stored results keyed by ReductionResultsGuid at a support's
 * two positions. For each support it keeps an extreme check at each position and a primary ratio
 * taken from the forces map.
 */
using CI;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Results.Checks;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ServiceOne.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SyneLin.Services.Concrete.ServiceOne
{
	public abstract partial class RedistReduct : IRedistReduct
	{
        /// <summary>
        /// Fills the per-support entry of dmResult for one combination. Position 1 keeps the stored
        /// check with the largest Checked value and position 2 the one picked by MinByOrDefault;
        /// each then gets CalcLimitState. Capacity is replaced on every call, but RatioPrimary is
        /// set only while still null, so the first successful lookup in forces is kept across later
        /// calls.
        /// </summary>
        private static void SaveResultsToSupport(CombiDescription combiDescription, ForcesMap forces, ICheckResultStorage storage, Guid checkTypeGuid, ResultRedistReductDesignMember dmResult, Support support)
        {
            if (dmResult.ResultsSupportWithKey == null)
            {
                // Created when missing so the lookup and Add below never run on a null list.
                dmResult.ResultsSupportWithKey = new List<IResultRedistReductInSupport>();
            }

            // Entries are matched by the support instance. An existing entry that is not a
            // ResultRedistReductInSupport yields null here, and a second entry is added for the
            // same support.
            ResultRedistReductInSupport supportItem = dmResult.ResultsSupportWithKey.FirstOrDefault(r => r.ItemSupport == support) as ResultRedistReductInSupport;
            if (supportItem == null)
            {
                supportItem = new ResultRedistReductInSupport(checkTypeGuid, support.Joint);
                dmResult.ResultsSupportWithKey.Add(supportItem);
            }

            if (support.PositionSupport1 != null)
            {
                // A missing key for this combination leaves position 1 untouched.
                ICheckResult1DKey supKey =
                    storage.FindKey(ReductionResultsGuid, support.PositionSupport1, combiDescription);
                if (supKey != null)
                {

                    // Only results that report WasCasted are considered; if none remain, nothing
                    // is written for this position.
                    IResultCheckBase maximum = supKey.AllResultChecks.Where(r => r.WasCasted()).MaxByOrDefault(r => r.Cast().Checked);
                    if (maximum != null)
                    {
                        if (supportItem.ReductionResultsPos1 == null)
                        {
                            supportItem.ReductionResultsPos1 = new ResultRedistReduct(checkTypeGuid);
                        }
                        ResultRedistReduct r = supportItem.ReductionResultsPos1 as ResultRedistReduct;
                        r.Capacity = (maximum as IResultReductions);
                        if (r.RatioPrimary == null)
                        {
                            // The forces entry is chosen by comparing its cross-section ID with
                            // the support position's ID; when none matches, RatioPrimary stays
                            // null for CalcLimitState.
                            ICheckResult1D force1D = forces.FirstOrDefault(r1D => r1D.ItemDesignSection.CrossSection.ID.Equals(support.PositionSupport1.ID));
                            if (force1D != null)
                            {
                                IResultCheckBase maximum2 = force1D.AllResultChecks.Where(r2D => r2D.WasCasted()).MaxByOrDefault(r2D => r2D.Cast().Checked);
                                if (maximum2 != null)
                                {
                                    r.RatioPrimary = (maximum2 as IResultReductions);
                                }
                            }
                        }
                        r.CalcLimitState();
                    }
                }
            }
            if (support.PositionSupport2 != null)
            {
                ICheckResult1DKey supKey =
                    storage.FindKey(ReductionResultsGuid, support.PositionSupport2, combiDescription);
                if (supKey != null)
                {

                    // Mirrors the position 1 branch but picks by MinByOrDefault instead of the
                    // maximum Checked value.
                    IResultCheckBase minimum = supKey.AllResultChecks.Where(r => r.WasCasted()).MinByOrDefault(r => r.Cast().Checked, 0.000001);
                    if (minimum != null)
                    {
                        if (supportItem.ReductionResultsPos2 == null)
                        {
                            supportItem.ReductionResultsPos2 = new ResultRedistReduct(checkTypeGuid);
                        }
                        ResultRedistReduct r = supportItem.ReductionResultsPos2 as ResultRedistReduct;
                        r.Capacity = (minimum as IResultReductions);
                        if (r.RatioPrimary == null)
                        {
                            ICheckResult1D force1D = forces.FirstOrDefault(r1D => r1D.ItemDesignSection.CrossSection.ID.Equals(support.PositionSupport2.ID));
                            if (force1D != null)
                            {
                                IResultCheckBase minimum2 = force1D.AllResultChecks.Where(r2D => r2D.WasCasted()).MinByOrDefault(r2D => r2D.Cast().Checked, 0.000001);
                                if (minimum2 != null)
                                {
                                    r.RatioPrimary = (minimum2 as IResultReductions);
                                }
                            }
                        }
                        r.CalcLimitState();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once at least one zone has been written, and false when there are no
        /// reductions or no segment is covered by any reduction. Positions are absolute lengths
        /// along the design member, computed as relative position times Length, so reductions on
        /// different model members share one axis.
        /// </summary>
        private bool SaveResults(DesignMemberWrapper designMemberWrapper, CombiDescription combiDescription, Guid guid, ForcesMap forces, ReductionItems reductions, ICheckResultStorage storage)
        {
            bool wasAdded = false;
            double memberLength = designMemberWrapper.Length;
            // Each entry pairs a reduction's start and end position with the reduction itself; the
            // pair is later tested against segment midpoints.
            List<Tuple<Tuple<double, double>, ReductionItem>> listOfSortedPoints = new List<Tuple<Tuple<double, double>, ReductionItem>>();
            foreach (ReductionItem reduction in reductions)
            {
                double position1 = designMemberWrapper.GetRelativePosition(reduction.Member1, reduction.LimitPosition1) * memberLength;
                double position2 = designMemberWrapper.GetRelativePosition(reduction.Member2, reduction.LimitPosition2) * memberLength;
                listOfSortedPoints.Add(Tuple.Create(Tuple.Create(position1, position2), reduction));
            }

            List<double> globalPositions = new List<double>();
            if (forces != null)
            {
                foreach (ICheckResult1D memberResult in forces)
                {
                    IMember1D item1D = designMemberWrapper.DesignMember.ModelItems.FirstOrDefault(r => r.ID.Equals(memberResult.ItemModel.ID)) as IMember1D;
                    if (item1D != null)
                    {
                        foreach (IResultCheckBase checkResultKey in memberResult.AllResultChecks)
                        {

                            double positionOfExtreme =
                                designMemberWrapper.GetRelativePosition(item1D, (checkResultKey as ResultReductions).Position) * memberLength;
                            globalPositions.Add(positionOfExtreme);
                        }
                    }
                }
            }

            // Every start and end position becomes a breakpoint, sorted and then thinned by
            // EliminateCloseValues with a 1e-09 tolerance. Between neighbouring breakpoints no
            // reduction starts or ends, so one linear sum describes each segment.
            List<double> binPositions = new List<double>();
            binPositions.AddRange(listOfSortedPoints.ConvertAll(c => c.Item1.Item1));
            binPositions.AddRange(listOfSortedPoints.ConvertAll(c => c.Item1.Item2));


            
            IList<double> points = binPositions.OrderBy(c => c).EliminateCloseValues(1e-09);
            if (points != null && points.Count > 0)
            {
                List<ReductionItem> limitZones = new List<ReductionItem>();
                // A single breakpoint gives no segment, so the loop runs only with two or more.
                for (int segment = 0; segment < points.Count - 1; ++segment)
                {
                    //middle position of segment
                    double minPos = points[segment];
                    double maxPos = points[segment + 1];
                    double middlePosition = (minPos + maxPos) / 2.0;

                    // Segments whose length equals 0.00002 within 1e-10 are skipped and get no
                    // zone.
                    if (Tools.EqualD(Math.Abs(maxPos - minPos), 0.00002, 0.0000000001))
                    {
                        continue;
                    }

                    // Testing the midpoint rather than the ends keeps out reductions that only
                    // share an end point with the segment.
                    List<Tuple<Tuple<double, double>, ReductionItem>> intersectedReductions = listOfSortedPoints.Where(r => r.Item1.IsIn(middlePosition)).ToList();
                    InternalForce mincapacity = new InternalForce();
                    InternalForce minprimary = new InternalForce();
                    if (intersectedReductions.Count > 0)
                    {
                        foreach (Tuple<Tuple<double, double>, ReductionItem> current in intersectedReductions)
                        {
                            // Each covering reduction varies from RatioPrimary at its start to
                            // Capacity at its end. Its values at minPos and maxPos are added into
                            // minprimary and mincapacity, so overlapping reductions sum. For a
                            // reduction from 0 to 4 and a segment from 1 to 3, the fractions are
                            // 0.25 and 0.75. That gives RatioPrimary plus 0.25 of the difference
                            // at the start and plus 0.75 of it at the end.
                            double position11D = Tools.LinearInterpolation(current.Item1.Item1, 0d, current.Item1.Item2, 1d, minPos, true);
                            double position21D = Tools.LinearInterpolation(current.Item1.Item1, 0d, current.Item1.Item2, 1d, maxPos, true);
                            InternalForce difference = current.Item2.Capacity - current.Item2.RatioPrimary;
                            minprimary += current.Item2.RatioPrimary + difference.Multiply(position11D);
                            mincapacity += current.Item2.RatioPrimary + difference.Multiply(position21D);
                        }

                        // In the zone, RatioPrimary holds the summed value at minPos and Capacity
                        // the one at maxPos.
                        ReductionItem v = new ReductionItem();
                        v.LimitPosition1 = minPos;
                        v.LimitPosition2 = maxPos;
                        v.RatioPrimary = minprimary;
                        v.Capacity = mincapacity;
                        limitZones.Add(v);
                    }
                }

                if (limitZones.Count > 0)
                {
                    for (int i = 0; i < limitZones.Count; ++i)
                    {
                        ReductionItem zon = limitZones[i];
                        // Finds the model members holding the zone's start and end, with their
                        // local positions; the two calls differ only in the third flag.
                        IMember1D first = designMemberWrapper.GetMember(zon.LimitPosition1, false, false, out _, out double firstPosition, 0.0000000001);
                        IMember1D last = designMemberWrapper.GetMember(zon.LimitPosition2, false, true, out _, out double lastPosition, 0.0000000001);

                        double length = zon.LimitPosition2 - zon.LimitPosition1;
                        // The start value goes on the first member at its local position.
                        SaveResultsToMember(first, combiDescription, guid, new LocalForce(firstPosition, zon.RatioPrimary), storage);
                        IMember1D next = first;
                        // Walks member to member up to last. At each joint, the value interpolated
                        // at that point's fraction of the zone is written at the current member's
                        // position and at position 0 of the next one, so stored values stay
                        // continuous across the joint. A zone within one member skips the loop.
                        while (next != last)
                        {
                            double p0000 = designMemberWrapper.Position(next);
                            // Fraction of the zone reached here: the absolute position minus the
                            // zone start, divided by the zone length.
                            double c0000 = (designMemberWrapper.GetRelativePosition(next, p0000) * designMemberWrapper.Length - zon.LimitPosition1) / (length);
                            InternalForce f00 = zon.RatioPrimary + (zon.Capacity - zon.RatioPrimary).Multiply(c0000);
                            SaveResultsToMember(next, combiDescription, guid, new LocalForce(p0000, f00), storage);
                            next = designMemberWrapper.GetNextMember(next);
                            SaveResultsToMember(next, combiDescription, guid, new LocalForce(0, f00), storage);
                        }

                        // The end value goes on the last member at its local end position.
                        SaveResultsToMember(last, combiDescription, guid, new LocalForce(lastPosition, zon.Capacity), storage);

                        wasAdded = true;
                    }
                }
            }

            return wasAdded;
        }
    }
}
