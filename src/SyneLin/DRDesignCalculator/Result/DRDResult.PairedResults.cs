/*
 * Finds the 1D analysis results at the two ends of a reinforcement or tendon that is approximated
 * by a chain of bar curves, and returns them as index-aligned pairs. Both overloads of
 * PairReinforcementResults resolve the approximating curves and take the begin node of the first
 * curve and the end node of the last. At each node they read results from a connected concrete
 * reinforcement element or, if there is none, from a connected 1D element. Results can be limited
 * to one stage, and the two lists are then zipped by index. The overloads read the shared
 * analysisModel field and differ only in their input type and in which 1D elements they use as the
 * fallback.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AnalysisModel;
    using CI.StdMath.Common;
    using CI.StdMath.DistributionFitting;
    using SyneLin.IdeaDR.Extensions;
    using PrideZa.DocGen.Interop;
    using SyneLin.DRDesign;
    using SyneLin.DRDesign.SectionDesigner.Model;
    using SyneLin.IdeaDR.Logger;

    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Returns null when there is no model or reader, or when no approximating curves are
        /// found. Otherwise it returns a list, possibly empty, where Item1 holds a result at the
        /// start end and Item2 holds the result with the same index at the finish end.
        /// </summary>
        private IList<Tuple<ResultElement1DBase, ResultElement1DBase>> PairReinforcementResults(
            IReinforcement reinforcement,
            ResultElement1DReader reader,
            ResultElement1DReader.ResultType type /*fRestrained, fTotal*/,
            IList<Tuple<int, int>> stages,
            int selectedStage)
        {
            // Null here means nothing could be looked up, which is different from the empty list
            // returned when no results could be paired.
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IList<IFemElement1D> barCurves;
            // barCurves is only filled when the approximation succeeds, so the method stops before
            // barCurves is read.
            if (!DrdResultsAccessor.GetApproximateReinforcement(analysisModel.GetReinforcingBars(), reinforcement, out barCurves))
            {
                return null;
            }

            var resultElements1DListA = new List<ResultElement1DBase>();
            var resultElements1DListB = new List<ResultElement1DBase>();

            // These are the fallback candidates for an end node that has no connected concrete
            // reinforcement. They are filtered once, before the two passes of the loop.
            var reinforcementElements = analysisModel.GetElements1D().Where(e => e.IsReinforcement()).ToList();

            IFemElement1D barA = barCurves.FirstOrDefault();

            // If the approximation has a single curve, barA and barB are the same element, and the
            // two ends differ only by the node chosen below.
            IFemElement1D barB = barCurves.LastOrDefault();

            // get result of 1D meshed bars (using bush long. bars)
            for (int k = 0; k < 2; k++)
            {
                IFemElement1D bar = null;
                if (k == 0)
                {
                    bar = barA;
                }
                else
                {
                    bar = barB;
                }

                if (bar != null)
                {
                    // Pass 0 uses the start of the whole chain and pass 1 uses its finish, so list
                    // A always belongs to the begin end and list B to the end end.
                    var endNode = k == 0 ? bar.BeginNode : bar.EndNode;

                    IList<ResultElement1DBase> resultElements1D = new List<ResultElement1DBase>();

                    // A connected concrete reinforcement takes precedence, and the first match
                    // wins if several share the node.
                    var bush = analysisModel.GetConcreteReinforcements().FirstOrDefault(b => b.IsConnectedTo(endNode));

                    // use bush long. bar result
                    if (bush != null)
                    {
                        var res = reader.GetResultElementsA1D(bush).ToList();
                        // -1 means all stages. For example, with results for stages 1, 2 and 2 and
                        // selectedStage 2, two results are kept, in their original order.
                        if (selectedStage == -1)
                        {
                            resultElements1D = res;
                        }
                        else
                        {
                            resultElements1D.AddRange(res.FindAll(r => r.Stage == selectedStage));
                        }

                        foreach (var a1d in resultElements1D)
                        {
                            if (k == 0)
                            {
                                resultElements1DListA.Add(a1d);
                            }
                            else
                            {
                                resultElements1DListB.Add(a1d);
                            }
                        }
                    }
                    else
                    {
                        // Only reached when no concrete reinforcement touches the node. If neither
                        // kind of element is connected, this end contributes no results.
                        var tendon = reinforcementElements.Find(a => a.IsConnectedTo(endNode));

                        if (tendon != null)
                        {
                            var res = reader.GetResultElementsA1D(tendon).ToList();
                            if (selectedStage == -1)
                            {
                                resultElements1D = res;
                            }
                            else
                            {
                                resultElements1D.AddRange(res.FindAll(r => r.Stage == selectedStage));
                            }

                            foreach (var a1d in resultElements1D)
                            {
                                if (k == 0)
                                {
                                    resultElements1DListA.Add(a1d);
                                }
                                else
                                {
                                    resultElements1DListB.Add(a1d);
                                }
                            }
                        }
                    }
                }
            }

            var outlist = new List<Tuple<ResultElement1DBase, ResultElement1DBase>>();
            int aCount = resultElements1DListA.Count;
            int bCount = resultElements1DListB.Count;
            // Results are paired by position, so the two ends must either match in count or one
            // end must have nothing. For example, A=3 and B=3 gives three full pairs, A=3 and B=0
            // gives three pairs with a null Item2, and A=3 and B=2 gives no pairs at all.
            if (aCount == bCount || aCount == 0 || bCount == 0)
            {
                for (int i = 0; i < Math.Max(aCount, bCount); i++)
                {
                    // A missing side is filled with null, so callers must check each tuple item
                    // before using it.
                    outlist.Add(Tuple.Create(i < aCount ? resultElements1DListA[i] : null, i < bCount ? resultElements1DListB[i] : null));
                }
            }

            // The list is empty when both ends had no results or when their counts disagree.
            return outlist;
        }

        /// <summary>
        /// Same lookup and pairing as the IReinforcement overload, but it approximates a 2D tendon,
        /// and its fallback at each end node searches tendon elements instead of reinforcement
        /// elements.
        /// </summary>
        private IList<Tuple<ResultElement1DBase, ResultElement1DBase>> PairReinforcementResults(
            ITendon2D t2d,
            ResultElement1DReader reader,
            ResultElement1DReader.ResultType type /*fRestrained, fTotal*/,
            IList<Tuple<int, int>> stages,
            int selectedStage)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IList<IFemElement1D> barCurves;
            // A failed approximation returns null before barCurves is used, just as in the other
            // overload.
            if (!DrdResultsAccessor.GetApproximateReinforcement(analysisModel.GetReinforcingBars(), t2d, out barCurves))
            {
                return null;
            }

            var resultElements1DListA = new List<ResultElement1DBase>();
            var resultElements1DListB = new List<ResultElement1DBase>();

            // Only tendon elements are fallback candidates here. A node connected only to a
            // non-tendon reinforcement element gives no results.
            var tendonElements = analysisModel.GetElements1D().Where(e => e.IsTendon()).ToList();

            IFemElement1D barA = barCurves.FirstOrDefault();

            IFemElement1D barB = barCurves.LastOrDefault();

            // get result of 1D meshed bars (using bush long. bars)
            for (int k = 0; k < 2; k++)
            {
                IFemElement1D bar = null;
                if (k == 0)
                {
                    bar = barA;
                }
                else
                {
                    bar = barB;
                }

                if (bar != null)
                {
                    // Begin node of the first curve for list A, end node of the last curve for
                    // list B.
                    var endNode = k == 0 ? bar.BeginNode : bar.EndNode;

                    IList<ResultElement1DBase> resultElements1D = new List<ResultElement1DBase>();

                    var bush = analysisModel.GetConcreteReinforcements().FirstOrDefault(b => b.IsConnectedTo(endNode));

                    // use bush long. bar result
                    if (bush != null)
                    {
                        var res = reader.GetResultElementsA1D(bush).ToList();
                        // selectedStage -1 keeps every stage; any other value keeps only results
                        // whose Stage equals it.
                        if (selectedStage == -1)
                        {
                            resultElements1D = res;
                        }
                        else
                        {
                            resultElements1D.AddRange(res.FindAll(r => r.Stage == selectedStage));
                        }

                        foreach (var a1d in resultElements1D)
                        {
                            if (k == 0)
                            {
                                resultElements1DListA.Add(a1d);
                            }
                            else
                            {
                                resultElements1DListB.Add(a1d);
                            }
                        }
                    }
                    else
                    {
                        // use summary long. curve for PT
                        var tendon = tendonElements.Find(a => a.IsConnectedTo(endNode));

                        // If no tendon element is connected, this end stays empty, which still
                        // allows pairing against the other end with nulls.
                        if (tendon != null)
                        {
                            var res = reader.GetResultElementsA1D(tendon).ToList();
                            if (selectedStage == -1)
                            {
                                resultElements1D = res;
                            }
                            else
                            {
                                resultElements1D.AddRange(res.FindAll(r => r.Stage == selectedStage));
                            }

                            foreach (var a1d in resultElements1D)
                            {
                                if (k == 0)
                                {
                                    resultElements1DListA.Add(a1d);
                                }
                                else
                                {
                                    resultElements1DListB.Add(a1d);
                                }
                            }
                        }
                    }
                }
            }

            var outlist = new List<Tuple<ResultElement1DBase, ResultElement1DBase>>();
            int aCount = resultElements1DListA.Count;
            int bCount = resultElements1DListB.Count;
            // Same pairing rule as above: equal counts, or one side empty, or no output at all.
            if (aCount == bCount || aCount == 0 || bCount == 0)
            {
                for (int i = 0; i < Math.Max(aCount, bCount); i++)
                {
                    outlist.Add(Tuple.Create(i < aCount ? resultElements1DListA[i] : null, i < bCount ? resultElements1DListB[i] : null));
                }
            }

            // Callers can tell apart null (no model, no reader or no approximation) and an empty
            // list (nothing that could be paired).
            return outlist;
        }
    }
}
