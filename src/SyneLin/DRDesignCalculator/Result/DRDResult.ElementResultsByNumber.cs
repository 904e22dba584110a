/*
 * Turns results of a finite element analysis into two-point results for one reinforcement member,
 * given by objNo. The member is looked up in Elements1D and then among the concrete reinforcement
 * bushes. If the member is a 1D element tied to a 2D reinforcement element in a 2D design model, a
 * net reinforcement is resolved. Its values are then built from the nearest strut lines of that 2D
 * element: stresses come from line forces, and strains come from node results projected on the net
 * direction. Otherwise, values are copied from the begin and end nodes of a bond element or 2D
 * element result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI;
using CI.Geometry3D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Returns null when the model or reader is missing or objNo matches no element, and
        /// otherwise a list that may be empty. steelContributionBarNo of -1 keeps every steel
        /// contribution; any other value keeps only the matching one. reinfOutPoints is read only
        /// on the bond path: Item2 is the index read from a 2D node result and Item1 the index
        /// written in the 1D position.
        /// </summary>
        private IEnumerable<ResultElement1D> BuildElementResults(
          int objNo, ResultElement2DReader resultReader, ResultElement1DReader.ResultType resultType, IList<Tuple<int, int>> reinfOutPoints, int steelContributionBarNo)
        {
            if (analysisModel == null || resultReader == null)
                return null;
            // Elements1D is searched first, so a number present there wins over a bush with the
            // same number.
            IAnalysisElemBase reinf = analysisModel.Elements1D.FirstOrDefault(e => e.No == objNo);
            if (reinf == null)
            {
                reinf = analysisModel.ConcreteReinforcementBushes.FirstOrDefault(e => e.No == objNo);
            }
            if (reinf == null)
            {
                return null;
            }
            // A bush that is not also an IFemElement1D leaves reinfElem null, which skips both
            // result paths and yields an empty list.
            IFemElement1D reinfElem = reinf as IFemElement1D;
            IList<ResultElement1D> resReinf = new List<ResultElement1D>();

            INetReinforcement netReinf = null;

            IFemElement2D element = null;
            // On success, element is the 2D element tied to objNo; its StmLines, area and node
            // count drive the net path below.
            if (reinfElem != null && analysisModel.ReinforcementElements2D.TryGetValue(objNo, out element))
            {
                IDRModel2D drdModel = (((IDRDResult)this).Model as IDRModel2D);
                if (drdModel != null)
                {
                    // FirstOrDefault on key/value pairs yields a default pair when no key matches,
                    // so trackingCutting then takes the default value and is still used to match a
                    // 2D reinforcement.
                    var trackingCutting = analysisModel.TrackingCuttings.FirstOrDefault(s => s.Key == reinfElem.No).Value;
                    var netReinfId = drdModel.ConcreteCooperation.Reinforcements2D.FirstOrDefault(c => c.TrackingCutting == trackingCutting);
                    if (netReinf == null)
                    {
                        // A net whose Type differs from the requested ConcreteFiberType is
                        // replaced by a lookup in the compression nets under the same id. If that
                        // lookup fails, TryGetValue sets netReinf to null and the bond path below
                        // runs instead.
                        if (analysisModel.NetReinforcements.TryGetValue(netReinfId.MeshingElementId, out netReinf))
                        {
                            if (netReinf.Type != netReinfId.ConcreteFiberType)
                            {
                                // Smeared in Tension and Smeared in Tension and Compression types share same anchorage elements!
                                analysisModel.CompressionNetReinforcements.TryGetValue(netReinfId.MeshingElementId, out netReinf);
                            }
                        }
                    }
                }
                if (netReinf != null)
                {
                    IList<IFemElement1D> group = new List<IFemElement1D>();
                    // Thickness factor of the 2D element; a missing entry means a factor of 1.0.
                    double cc = 1.0;
                    if (!netReinf.Thicknesses.TryGetValue(element.No, out cc))
                    {
                        cc = 1.0;
                    }
                    // Tributary value per node of the 2D element: area times thickness, split over
                    // 4 nodes for a quad or 3 for a triangle. Example: area 0.12 and thickness 0.5
                    // on a quad give 0.12 * 0.5 / 4 = 0.015.
                    double barLength = element.Area * cc / (element.IsQuad ? 4 : 3);
                    // Strut line numbers with no match in Elements1D are skipped, so group can be
                    // shorter than StmLines.
                    foreach (int el in element.StmLines)
                    {
                        IFemElement1D line = analysisModel.Elements1D.FirstOrDefault(e => e.No == el);
                        if (line != null)
                        {
                            group.Add(line);
                        }
                    }
                    // The member's begin and end nodes are the points at which the two output
                    // positions (0 and 1) are interpolated.
                    CI.Geometry3D.IPoint3D reinfCog1 = analysisModel.Nodes[reinfElem.BeginNodeNo];
                    CI.Geometry3D.IPoint3D reinfCog2 = analysisModel.Nodes[reinfElem.EndNodeNo];
                    // Each list holds pairs of (end node number of a group line, distance from
                    // that node to the member's begin node, or to its end node for lengths2).
                    IList<Tuple<int, double>> lengths1 = new List<Tuple<int, double>>();
                    IList<Tuple<int, double>> lengths2 = new List<Tuple<int, double>>();
                    if (resultType == ResultElement1DReader.ResultType.Stresses)
                    {
                        IDictionary<int, IList<ResultElement1D>> resultLines = new Dictionary<int, IList<ResultElement1D>>();
                        foreach (IFemElement1D elem1D in group)
                        {
                            // Stress path: each group line's force results are scaled to the
                            // member's share, stored by the line's end node, and later
                            // interpolated.
                            IList<ResultElement1D> resultElem = ForceReader1D.GetResultElements(elem1D);
                            IList<ResultElement1D> resultContribution = new List<ResultElement1D>();

                            // if TS then bar -1 should be present
                            if (steelContributionBarNo == -1)
                            {
                                resultContribution = resultElem;
                            }
                            else
                            {
                                resultContribution.Add(resultElem.FirstOrDefault(s => s.SteelContribution == steelContributionBarNo));
                            }
                            IList<int> passThrough;
                            // The tributary values of all net elements meeting at this line's end
                            // node are summed, using the same area * thickness / node count rule
                            // as barLength.
                            netReinf.NodeElements.TryGetValue(elem1D.EndNodeNo, out passThrough);
                            double sumUnitForce = 0.0;
                            foreach (int line in passThrough)
                            {
                                cc = 1.0;
                                if (!netReinf.Thicknesses.TryGetValue(line, out cc))
                                {
                                    cc = 1.0;
                                }
                                sumUnitForce += netReinf.Elements[line].Area * cc / (netReinf.Elements[line].IsQuad ? 4 : 3);
                            }
                            // Share of the line force belonging to this member's element. Example:
                            // barLength 0.015 with two meeting elements of 0.015 each gives 0.015
                            // / 0.03 = 0.5, halving the first six components below.
                            double perc = barLength / sumUnitForce;
                            for (int b = 0; b < resultContribution.Count; ++b)
                            {
                                for (int p = 0; p < resultContribution[b].Positions.Count; p++)
                                {
                                    for (int s = 0; s < 6; ++s)
                                    {
                                        float val = resultContribution[b].Positions[p][s] * (float)perc;
                                        // The scaled value is written back into the same position
                                        // objects that resultLines then holds.
                                        resultContribution[b].Positions[p].SetValue(s, val);
                                    }
                                }
                            }
                            // Results are keyed by end node number, so two group lines ending at
                            // the same node keep only the later one.
                            resultLines[elem1D.EndNodeNo] = resultContribution;
                            double w = reinfCog1.GetDistanceTo(analysisModel.Nodes[elem1D.EndNodeNo]);
                            lengths1.Add(Tuple.Create(elem1D.EndNodeNo, w));
                            w = reinfCog2.GetDistanceTo(analysisModel.Nodes[elem1D.EndNodeNo]);
                            lengths2.Add(Tuple.Create(elem1D.EndNodeNo, w));
                        }
                        // Each list is sorted by distance; the first two entries of each then form
                        // the pair interpolated for that end of the member. This indexing needs at
                        // least two group lines.
                        lengths1.BubbleSort(l => l.Item2);
                        lengths2.BubbleSort(l => l.Item2);
                        if (resultLines.Count() > 0)
                        {
                            // The contributions of one stored line set the id and
                            // SteelContribution of each output element. Every other line used must
                            // hold the same SteelContribution, because First throws when none
                            // matches.
                            foreach (ResultElement1D contribution in resultLines.First().Value.ToList())
                            {
                                ResultElement1D resRet = new ResultElement1D(reinfElem, contribution.Id);
                                ResultElement1DPosition p1 = new ResultElement1DPosition(0f, 0);
                                ResultElement1DPosition p2 = new ResultElement1DPosition(1f, 1);
                                int idElem0 = lengths1[0].Item1;
                                int idElem1 = lengths1[1].Item1;
                                // Component 1 of the first position of each line's result is the
                                // value that gets interpolated.
                                float valueElem0 = resultLines[idElem0].First(c => c.SteelContribution == contribution.SteelContribution).Positions[0][1];
                                float valueElem1 = resultLines[idElem1].First(c => c.SteelContribution == contribution.SteelContribution).Positions[0][1];

                                // Linear blend weighted by distance: v0 + d0 / (d0 + d1) * (v1 -
                                // v0). Example: d0 = 1, d1 = 3, v0 = 10, v1 = 30 gives 10 + 0.25 *
                                // 20 = 15. The result is then divided by the net's CrossSection
                                // and by barLength.
                                double perc = valueElem0 + (lengths1[0].Item2 / (lengths1[0].Item2 + lengths1[1].Item2)) * (valueElem1 - valueElem0);
                                p1.SetValue(0, (float)perc / (float)netReinf.CrossSection / (float)barLength);

                                int idElem2 = lengths2[0].Item1;
                                int idElem3 = lengths2[1].Item1;
                                valueElem0 = resultLines[idElem2].First(c => c.SteelContribution == contribution.SteelContribution).Positions[0][1];
                                valueElem1 = resultLines[idElem3].First(c => c.SteelContribution == contribution.SteelContribution).Positions[0][1];

                                // The same blend as for p1, using the pair nearest the member's
                                // end node.
                                perc = valueElem0 + (lengths2[0].Item2 / (lengths2[0].Item2 + lengths2[1].Item2)) * (valueElem1 - valueElem0);

                                p2.SetValue(0, (float)perc / (float)netReinf.CrossSection / (float)barLength);

                                resRet.Positions.Add(p1);
                                resRet.Positions.Add(p2);

                                resReinf.Add(resRet);
                            }
                        }
                    }
                    else if (resultType == ResultElement1DReader.ResultType.Strains)
                    {
                        // Strain path: for each group line, node results at its end node (Item1)
                        // are paired with those at its begin node (Item2).
                        IDictionary<int, IList<Tuple<ResultNode, ResultNode>>> resultLines = new Dictionary<int, IList<Tuple<ResultNode, ResultNode>>>();
                        foreach (IFemElement1D elem1D in group)
                        {
                            IList<ResultNode> nodeResult1 = NodeSource.GetNodeResults(elem1D.EndNodeNo);
                            IList<ResultNode> nodeResult2 = NodeSource.GetNodeResults(elem1D.BeginNodeNo);

                            IList<ResultNode> nodeResult1Contribution = new List<ResultNode>();
                            IList<ResultNode> nodeResult2Contribution = new List<ResultNode>();
                            // if TS then bar -1 should be present
                            if (steelContributionBarNo == -1)
                            {
                                nodeResult1Contribution = nodeResult1;
                                nodeResult2Contribution = nodeResult2;
                            }
                            else
                            {
                                // With a given bar number, each list holds just the single
                                // matching node result, so both sides of the pair refer to that
                                // contribution.
                                nodeResult1Contribution.Add(nodeResult1.FirstOrDefault(s => s.SteelContribution == steelContributionBarNo));
                                nodeResult2Contribution.Add(nodeResult2.FirstOrDefault(s => s.SteelContribution == steelContributionBarNo));
                            }
                            resultLines[elem1D.EndNodeNo] = new List<Tuple<ResultNode, ResultNode>>();
                            // The pairs are made by index, so the end-node and begin-node lists
                            // must share length and contribution order.
                            for (int q = 0; q < nodeResult1Contribution.Count; q++)
                            {
                                resultLines[elem1D.EndNodeNo].Add(Tuple.Create<ResultNode, ResultNode>(nodeResult1Contribution[q], nodeResult2Contribution[q]));
                            }

                            double w = reinfCog1.GetDistanceTo(analysisModel.Nodes[elem1D.EndNodeNo]);
                            lengths1.Add(Tuple.Create(elem1D.EndNodeNo, w));
                            w = reinfCog2.GetDistanceTo(analysisModel.Nodes[elem1D.EndNodeNo]);
                            lengths2.Add(Tuple.Create(elem1D.EndNodeNo, w));
                        }

                        lengths1.BubbleSort(l => l.Item2);
                        lengths2.BubbleSort(l => l.Item2);

                        // The normalized net direction is the axis on which node result vectors
                        // are projected.
                        Vector planeNormal = netReinf.Direction;
                        planeNormal.Normalize();

                        if (resultLines.Count() > 0)
                        {
                            // One line's pairs set the id and contributions of the outputs, as on
                            // the stress path.
                            foreach (var contribution in resultLines.Values.First().ToList())
                            {
                                ResultElement1D resRet = new ResultElement1D(reinfElem, contribution.Item1.Id);
                                ResultElement1DPosition p1 = new ResultElement1DPosition(0f, 0);
                                ResultElement1DPosition p2 = new ResultElement1DPosition(1f, 1);

                                int idElem0 = lengths1[0].Item1;
                                int idElem1 = lengths1[1].Item1;
                                // Four node results are taken for the first position: end and
                                // begin node of each of the two lines nearest the member's begin
                                // node.
                                ResultNode irf1 = resultLines[idElem0].First(c => c.Item1.SteelContribution == contribution.Item1.SteelContribution).Item1;
                                ResultNode irf1End = resultLines[idElem0].First(c => c.Item2.SteelContribution == contribution.Item2.SteelContribution).Item2;
                                ResultNode irf2 = resultLines[idElem1].First(c => c.Item1.SteelContribution == contribution.Item1.SteelContribution).Item1;
                                ResultNode irf2End = resultLines[idElem1].First(c => c.Item2.SteelContribution == contribution.Item2.SteelContribution).Item2;

                                // Components 0 and 1 of a node result are used as the x and y of a
                                // 2D vector.
                                float percirf1x = irf1[0];
                                float percirf1y = irf1[1];
                                float perc2irf1x = irf1End[0];
                                float perc2irf1y = irf1End[1];

                                float percirf2x = irf2[0];
                                float percirf2y = irf2[1];
                                float perc2irf2x = irf2End[0];
                                float perc2irf2y = irf2End[1];

                                // w is d0 / (d0 + d1), and each value is blended as a * (1 - w) +
                                // b * w. Example: d0 = 1, d1 = 3 gives w = 0.25, so 75 % comes
                                // from the nearer line. This is the same blend as on the stress
                                // path.
                                double w = lengths1[0].Item2 / (lengths1[0].Item2 + lengths1[1].Item2);
                                double invW = 1 - w;

                                double ssx = percirf1x * invW + percirf2x * w;
                                double ssy = percirf1y * invW + percirf2y * w;

                                double perc2sx = perc2irf1x * invW + perc2irf2x * w;
                                double perc2sy = perc2irf1y * invW + perc2irf2y * w;

                                Vector v1 = new Vector(ssx, ssy);
                                Vector v2 = new Vector();
                                v2.X = perc2sx;
                                v2.Y = perc2sy;

                                // Vector.Multiply of two vectors is their dot product. The value
                                // is the absolute difference between the projections of the
                                // blended end-node and begin-node results on the net direction.
                                double coef1 = Math.Abs(Vector.Multiply(v1, planeNormal) - Vector.Multiply(v2, planeNormal));

                                p1.SetValue(0, (float)coef1);

                                // The same steps are repeated with the pair nearest the member's
                                // end node to fill position 1.
                                idElem0 = lengths2[0].Item1;
                                idElem1 = lengths2[1].Item1;
                                irf1 = resultLines[idElem0].First(c => c.Item1.SteelContribution == contribution.Item1.SteelContribution).Item1;
                                irf1End = resultLines[idElem0].First(c => c.Item2.SteelContribution == contribution.Item2.SteelContribution).Item2;
                                irf2 = resultLines[idElem1].First(c => c.Item1.SteelContribution == contribution.Item1.SteelContribution).Item1;
                                irf2End = resultLines[idElem1].First(c => c.Item2.SteelContribution == contribution.Item2.SteelContribution).Item2;

                                percirf1x = irf1[0];
                                percirf1y = irf1[1];
                                perc2irf1x = irf1End[0];
                                perc2irf1y = irf1End[1];

                                percirf2x = irf2[0];
                                percirf2y = irf2[1];
                                perc2irf2x = irf2End[0];
                                perc2irf2y = irf2End[1];

                                w = lengths2[0].Item2 / (lengths2[0].Item2 + lengths2[1].Item2);
                                invW = 1 - w;

                                ssx = percirf1x * invW + percirf2x * w;
                                ssy = percirf1y * invW + percirf2y * w;

                                perc2sx = perc2irf1x * invW + perc2irf2x * w;
                                perc2sy = perc2irf1y * invW + perc2irf2y * w;

                                v1 = new Vector();
                                v1.X = ssx;
                                v1.Y = ssy;

                                v2 = new Vector();
                                v2.X = perc2sx;
                                v2.Y = perc2sy;

                                // Computed the same way as coef1, but from the pair nearest the
                                // end node.
                                double coef2 = Math.Abs(Vector.Multiply(v1, planeNormal) - Vector.Multiply(v2, planeNormal));
                                p2.SetValue(0, (float)coef2);

                                resRet.Positions.Add(p1);
                                resRet.Positions.Add(p2);

                                resReinf.Add(resRet);

                            }
                        }
                    }
                }
            }
            // netReinf is only assigned in the branch above, so this path runs when that branch
            // was skipped or found no net, for example when objNo has no 2D reinforcement
            // element or the model is not an IDRModel2D.
            if (netReinf == null)
            {
                if (reinfElem != null)
                {
                    int bondId;
                    // Fallback path: the member's bond id is looked up first among bond elements
                    // and then among plain 2D elements with that number.
                    if (analysisModel.ReinforcementBonds.TryGetValue(reinfElem.No, out bondId))
                    {
                        IList<ResultElement2DBase> resElements = null;
                        IConcreteReinforcementBondElement bond = analysisModel.ConcreteReinforcementBond.FirstOrDefault(e => e.No == bondId);
                        if (bond != null)
                        {
                            resElements = resultReader.GetResultElements(bond).ToList();
                        }
                        else
                        {
                            IFemElement2D local2D = analysisModel.Elements2D.FirstOrDefault(e => e.No == bondId);
                            if (local2D != null)
                            {
                                resElements = resultReader.GetResultElements(local2D).ToList();
                            }
                        }
                        if (resElements != null)
                        {
                            IList<ResultElement2DBase> resElements2 = new List<ResultElement2DBase>();
                            // As on the other paths, -1 keeps all result elements and any other
                            // value keeps only the one with that SteelContribution.
                            if (steelContributionBarNo == -1)
                            {
                                resElements2 = resElements;
                            }
                            else
                            {
                                resElements2.Add(resElements.FirstOrDefault(e => e.SteelContribution == steelContributionBarNo));
                            }
                            foreach (ResultElement2DBase resElem in resElements2)
                            {
                                ResultElement1D resReinfElem = new ResultElement1D(reinfElem, resElem.Id);
                                ResultElement1DPosition val = null;

                                // Strains and stresses both build the same position at relative
                                // location 0 with index 0.
                                if (resultType == ResultElement1DReader.ResultType.Strains)
                                {
                                    val = new ResultElement1DPosition(0f, 0);
                                }
                                else if (resultType == ResultElement1DReader.ResultType.Stresses)
                                {
                                    val = new ResultElement1DPosition(0f, 0);
                                }
                                IList<ResultElement2DNode> res = resElem.NodeResults;
                                // Values at the member's begin node are copied into position 0,
                                // reading 2D node index Item2 into 1D slot Item1 for each pair.
                                // Example: a pair (0, 2) copies component 2 of the node result
                                // into slot 0.
                                ResultElement2DNode resNode1 = res.FirstOrDefault(d => d.NodeNo == reinfElem.BeginNodeNo);
                                foreach (var el in reinfOutPoints)
                                {
                                    val.SetValue(el.Item1, resNode1[el.Item2]);
                                }
                                resReinfElem.Positions.Add(val);

                                if (resultType == ResultElement1DReader.ResultType.Strains)
                                {
                                    val = new ResultElement1DPosition(1f, 1);
                                }
                                else if (resultType == ResultElement1DReader.ResultType.Stresses)
                                {
                                    val = new ResultElement1DPosition(1f, 1);
                                }
                                IList<ResultElement2DNode> resd = resElem.NodeResults;
                                // Position 1 is filled the same way from the node result at the
                                // member's end node.
                                ResultElement2DNode resdNode1 = resd.FirstOrDefault(d => d.NodeNo == reinfElem.EndNodeNo);
                                foreach (var el in reinfOutPoints)
                                {
                                    val.SetValue(el.Item1, resdNode1[el.Item2]);
                                }
                                resReinfElem.Positions.Add(val);

                                resReinf.Add(resReinfElem);
                            }
                        }
                    }
                }
            }
            // This list is empty, not null, when no path produced results, for example when no
            // bond is registered for the member.
            return resReinf;
        }
    }
}
