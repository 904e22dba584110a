/*
 * Builds per-element 1D result records for one reinforcement by turning results stored on
 * surrounding elements into values at the start and end of each reinforcement element. When the
 * reinforcement belongs to a net found in the analysis model, the stress or slip is interpolated
 * from bush results at the corners of the parent 2D element. Results are scaled by the area each
 * corner carries and placed on the reinforcement line by distance. When no net is found, values
 * are copied from bond elements or 2D elements through the layer map instead. The method reads the
 * shared analysisModel, ForceReader1D and NodeSource members and adds nothing to them.
 */
using AnalysisModel;
using CI.Geometry3D;
using CI.ResultsStorage;
using CI.ServicesCommon;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModelCreator;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Creates the 1D results of one reinforcement from the results of its bush, bond or 2D elements
        /// </summary>
        private IEnumerable<ResultElement1D> ComputeElementResults(IReinforcement reinf, ResultElement2DReader resultReader, ResultElement1DReader.ResultType resultType, IList<Tuple<int, int>> layers, int stage)
        {
            // Returning null rather than an empty list lets callers tell "nothing to compute"
            // apart from "computed, no results".
            if (analysisModel == null || resultReader == null)
                return null;

            // These are the FEM 1D elements the reinforcement was meshed into, keyed by the
            // reinforcement's Id.
            IList<IFemElement1D> femElems1dForGroup;
            if (!analysisModel.ReinforcementElements.TryGetValue(reinf.Id, out femElems1dForGroup))
                return null;

            // Shared by both the net path and the bond/2D fallback path; the method returns this
            // list.
            IList<ResultElement1D> results = new List<ResultElement1D>();
            // Resolved once from the first element that has a parent 2D element, then reused for
            // every later element of this reinforcement. If it is still null after the loop, the
            // fallback path at the end runs.
            INetReinforcement net = null;
            foreach (var femElem1D in femElems1dForGroup)
            {
                IFemElement2D femElem2D;
                // Elements with no parent 2D element are skipped; they add nothing to the net
                // path.
                if (!analysisModel.ParentElements.TryGetValue(femElem1D.Id, out femElem2D))
                    continue;

                if (net == null)
                {
                    // The mesh operations entry is tried first. If it does not list this
                    // reinforcement, the geometry operations entry for the same source replaces
                    // it. A failed TryGetValue leaves net null, so the next element retries the
                    // lookup.
                    if (analysisModel.MeshOperations.TryGetValue(reinf.SourceId, out net))
                    {
                        if (!net.ReinforcementIds.Contains(reinf.Id))
                            analysisModel.GeometryOperations.TryGetValue(reinf.SourceId, out net);
                    }
                    if (net == null)
                        continue;
                }

                // Holds the bush elements, or failing that the 1D elements, that sit at the
                // corners of the parent 2D element.
                var elements = new List<IAnalysisElemBase>();
                double areaParam;
                if (!net.AreaParam.TryGetValue(femElem2D.Id, out areaParam))
                    areaParam = 1.0;
                // The share of the parent element carried by each corner node. For example, a quad
                // of area 8 with area parameter 0.5 gives 8 * 0.5 / 4 = 1.
                double elemArea = femElem2D.Area * areaParam / (femElem2D.IsQuad ? 4.0 : 3.0);

                foreach (var iElemNode in femElem2D.Nodes)
                {
                    // A bush element at the node is preferred. A 1D element starting at the node
                    // is taken only when no bush exists there.
                    var bushElem = analysisModel.BushElements.FirstOrDefault(el => el.NodeId == iElemNode);
                    if (bushElem != null)
                    {
                        elements.Add(bushElem);
                    }
                    else
                    {
                        var elem1D = analysisModel.Elements1D.FirstOrDefault(el => el.BeginNode == iElemNode);
                        if (elem1D != null)
                            elements.Add(elem1D);
                    }
                }

                // The reinforcement element's end points are measured against each corner node so
                // that the corners can be ranked by closeness.
                IPoint3D startPoint = analysisModel.Nodes[femElem1D.BeginNode];
                IPoint3D endPoint = analysisModel.Nodes[femElem1D.EndNode];
                // Each entry pairs a corner node Id with its distance to the element's start or
                // end point.
                IList<Tuple<int, double>> startDistances = new List<Tuple<int, double>>();
                IList<Tuple<int, double>> endDistances = new List<Tuple<int, double>>();

                if (resultType == ResultElement1DReader.ResultType.Stresses)
                {
                    // Maps each contributing corner node to its scaled results, one entry per
                    // stage.
                    IDictionary<int, IList<ResultElement1D>> nodeResults = new Dictionary<int, IList<ResultElement1D>>();
                    foreach (var element in elements)
                    {
                        IList<ResultElement1D> elemResults = null;
                        int nodeId = 0;
                        // A concrete reinforcement bush only supplies a node Id. elemResults stays
                        // null for it, so only CBush elements reach the scaling below.
                        var concreteBush = element as IConcreteReinforcementBushElement;
                        if (concreteBush != null)
                        {
                            nodeId = concreteBush.NodeId;
                        }
                        else
                        {
                            var bush = element as CBush;
                            if (bush != null)
                            {
                                nodeId = bush.Node1;
                                elemResults = ForceReader1D.GetResultForElement(bush);
                            }
                        }
                        if (elemResults == null)
                            continue;

                        IList<ResultElement1D> stageResults = new List<ResultElement1D>();
                        // A stage of -1 takes every stage. Any other value takes the first result
                        // whose Stage matches.
                        if (stage == -1)
                            stageResults = elemResults;
                        else
                            stageResults.Add(elemResults.FirstOrDefault(r => r.Stage == stage));

                        // The area tributary to this node is summed over every net 2D element
                        // connected to it. The same per-corner formula as elemArea is used.
                        IList<int> connectedElems;
                        net.NodeElements.TryGetValue(nodeId, out connectedElems);
                        double nodeArea = 0;
                        foreach (var elemId in connectedElems)
                        {
                            double param;
                            if (!net.AreaParam.TryGetValue(elemId, out param))
                                param = 1.0;
                            nodeArea += net.Elements2D[elemId].Area * param / (net.Elements2D[elemId].IsQuad ? 4.0 : 3.0);
                        }

                        // The fraction of the node's force assigned to this element. For example,
                        // elemArea 2 against four connected quads of area 8 (nodeArea 4 * 2 = 8)
                        // gives 0.25.
                        double ratio = elemArea / nodeArea;
                        for (int i = 0; i < stageResults.Count; i++)
                        {
                            for (int j = 0; j < stageResults[i].FromPositions.Count; j++)
                            {
                                // All six components of each position are scaled in place by the
                                // same ratio.
                                for (int k = 0; k < 6; k++)
                                {
                                    var val = stageResults[i].FromPositions[j][k] * (float)ratio;
                                    stageResults[i].FromPositions[j][k] = val;
                                }
                            }
                        }

                        nodeResults.Add(nodeId, stageResults);
                        startDistances.Add(Tuple.Create(nodeId, GeomOperation.Distance(startPoint, analysisModel.Nodes[nodeId])));
                        endDistances.Add(Tuple.Create(nodeId, GeomOperation.Distance(endPoint, analysisModel.Nodes[nodeId])));
                    }

                    // After sorting by distance, entry 0 is read as the nearest corner and entry 1
                    // as the next nearest. At least two corners must have contributed results for
                    // the indexing below.
                    CI.Extension.BubbleSort(startDistances, t => t.Item2);
                    CI.Extension.BubbleSort(endDistances, t => t.Item2);

                    if (nodeResults.Count > 0)
                    {
                        var firstNode = nodeResults.First();
                        // The first node's result list drives the loop. The matching result in the
                        // near and far nodes is found by the same result Id.
                        foreach (var result in firstNode.Value.ToList())
                        {
                            var res = new ResultElement1D(femElem1D, result.Id);
                            ResultElement1DPosition posStart = new ResultElement1DPosition(0f, 0);
                            ResultElement1DPosition posEnd = new ResultElement1DPosition(1f, 1);

                            int nearIdx = startDistances[0].Item1;
                            int farIdx = startDistances[1].Item1;
                            // Component 1 of the first position is the force value that gets
                            // interpolated.
                            float nearVal = nodeResults[nearIdx].First(r => r.Id == result.Id).FromPositions[0][1];
                            float farVal = nodeResults[farIdx].First(r => r.Id == result.Id).FromPositions[0][1];
                            // Linear interpolation weighted by the near corner's share of the
                            // summed distance. For example, near 10, far 30, distances 1 and 3
                            // give 10 + 0.25 * 20 = 15.
                            double value = nearVal + startDistances[0].Item2 / (startDistances[0].Item2 + startDistances[1].Item2) * (farVal - nearVal);
                            // The interpolated force becomes a stress by dividing by the net
                            // thickness and by this element's corner area.
                            posStart[0] = (float)value / (float)net.Thickness / (float)elemArea;

                            // The same interpolation is repeated from the element's end point
                            // using its own distance ranking.
                            nearIdx = endDistances[0].Item1;
                            farIdx = endDistances[1].Item1;
                            nearVal = nodeResults[nearIdx].First(r => r.Id == result.Id).FromPositions[0][1];
                            farVal = nodeResults[farIdx].First(r => r.Id == result.Id).FromPositions[0][1];
                            value = nearVal + endDistances[0].Item2 / (endDistances[0].Item2 + endDistances[1].Item2) * (farVal - nearVal);
                            posEnd[0] = (float)value / (float)net.Thickness / (float)elemArea;

                            // Each result holds exactly two positions, at relative coordinates 0
                            // and 1.
                            res.FromPositions.Add(posStart);
                            res.FromPositions.Add(posEnd);
                            results.Add(res);
                        }
                    }
                }
                else if (resultType == ResultElement1DReader.ResultType.Strains)
                {
                    // For strains, each corner keeps pairs of node results from the two nodes of
                    // its bush. The slip comes from their relative displacement.
                    IDictionary<int, IList<Tuple<ResultNode, ResultNode>>> nodePairs = new Dictionary<int, IList<Tuple<ResultNode, ResultNode>>>();
                    foreach (var element in elements)
                    {
                        int nodeId = 0;
                        int secondNodeId = 0;
                        var concreteBush = element as IConcreteReinforcementBushElement;
                        if (concreteBush != null)
                        {
                            // A concrete reinforcement bush sets only the first node Id. The
                            // second Id keeps its initial value of 0 and is looked up as such.
                            nodeId = concreteBush.NodeId;
                        }
                        else
                        {
                            var bush = element as CBush;
                            if (bush != null)
                            {
                                nodeId = bush.Node1;
                                secondNodeId = bush.Node2;
                            }
                        }

                        var firstNodeResults = NodeSource.GetResults(nodeId);
                        var secondNodeResults = NodeSource.GetResults(secondNodeId);
                        IList<ResultNode> firstStage = new List<ResultNode>();
                        IList<ResultNode> secondStage = new List<ResultNode>();
                        if (stage == -1)
                        {
                            firstStage = firstNodeResults;
                            secondStage = secondNodeResults;
                        }
                        else
                        {
                            firstStage.Add(firstNodeResults.FirstOrDefault(r => r.Stage == stage));
                            secondStage.Add(secondNodeResults.FirstOrDefault(r => r.Stage == stage));
                        }

                        // Pairs first- and second-node results index by index. This assumes both
                        // lists hold the same stages in the same order.
                        IList<Tuple<ResultNode, ResultNode>> pairs = new List<Tuple<ResultNode, ResultNode>>();
                        for (int i = 0; i < firstStage.Count; i++)
                            pairs.Add(Tuple.Create(firstStage[i], secondStage[i]));

                        nodePairs.Add(nodeId, pairs);
                        startDistances.Add(Tuple.Create(nodeId, GeomOperation.Distance(startPoint, analysisModel.Nodes[nodeId])));
                        endDistances.Add(Tuple.Create(nodeId, GeomOperation.Distance(endPoint, analysisModel.Nodes[nodeId])));
                    }

                    CI.Extension.BubbleSort(startDistances, t => t.Item2);
                    CI.Extension.BubbleSort(endDistances, t => t.Item2);

                    // Vector is a struct, so Normalize changes only this local copy and leaves
                    // net.Direction unchanged.
                    Vector direction = net.Direction;
                    direction.Normalize();

                    if (nodePairs.Count > 0)
                    {
                        var firstNode = nodePairs.First();
                        foreach (var pair in firstNode.Value.ToList())
                        {
                            var res = new ResultElement1D(femElem1D, pair.Item1.Id);
                            ResultElement1DPosition posStart = new ResultElement1DStrainPosition(0f, 0);
                            ResultElement1DPosition posEnd = new ResultElement1DStrainPosition(1f, 1);

                            int nearIdx = startDistances[0].Item1;
                            int farIdx = startDistances[1].Item1;
                            ResultNode nearFirst = nodePairs[nearIdx].First(p => p.Item1.Id == pair.Item1.Id).Item1;
                            ResultNode nearSecond = nodePairs[nearIdx].First(p => p.Item1.Id == pair.Item1.Id).Item2;
                            ResultNode farFirst = nodePairs[farIdx].First(p => p.Item1.Id == pair.Item1.Id).Item1;
                            ResultNode farSecond = nodePairs[farIdx].First(p => p.Item1.Id == pair.Item1.Id).Item2;
                            // The same distance weight as the stress path, applied to components 0
                            // and 1 of both node displacements.
                            double ratio = startDistances[0].Item2 / (startDistances[0].Item2 + startDistances[1].Item2);
                            var firstDisp = new Vector(nearFirst[0] + ratio * (farFirst[0] - nearFirst[0]), nearFirst[1] + ratio * (farFirst[1] - nearFirst[1]));
                            var secondDisp = new Vector(nearSecond[0] + ratio * (farSecond[0] - nearSecond[0]), nearSecond[1] + ratio * (farSecond[1] - nearSecond[1]));
                            // Vector * Vector is a dot product, so the slip is the absolute
                            // difference of the two displacements projected on the net direction.
                            // For example, direction (1,0), displacements (0.3,0.1) and (0.1,0.5)
                            // give a slip of 0.2.
                            double slip = Math.Abs(firstDisp * direction - secondDisp * direction);
                            posStart[0] = (float)slip;

                            // The end position repeats the slip calculation with the end point's
                            // distance ranking.
                            nearIdx = endDistances[0].Item1;
                            farIdx = endDistances[1].Item1;
                            nearFirst = nodePairs[nearIdx].First(p => p.Item1.Id == pair.Item1.Id).Item1;
                            nearSecond = nodePairs[nearIdx].First(p => p.Item1.Id == pair.Item1.Id).Item2;
                            farFirst = nodePairs[farIdx].First(p => p.Item1.Id == pair.Item1.Id).Item1;
                            farSecond = nodePairs[farIdx].First(p => p.Item1.Id == pair.Item1.Id).Item2;
                            ratio = endDistances[0].Item2 / (endDistances[0].Item2 + endDistances[1].Item2);
                            firstDisp = new Vector(nearFirst[0] + ratio * (farFirst[0] - nearFirst[0]), nearFirst[1] + ratio * (farFirst[1] - nearFirst[1]));
                            secondDisp = new Vector(nearSecond[0] + ratio * (farSecond[0] - nearSecond[0]), nearSecond[1] + ratio * (farSecond[1] - nearSecond[1]));
                            slip = Math.Abs(firstDisp * direction - secondDisp * direction);
                            posEnd[0] = (float)slip;

                            res.FromPositions.Add(posStart);
                            res.FromPositions.Add(posEnd);
                            results.Add(res);
                        }
                    }
                }
            }

            // Reached only when no net was resolved for any element. The results then come from
            // bond elements or 2D elements tied to each reinforcement element.
            if (net == null)
            {
                IList<IConcreteReinforcementBondElement> bondElements = new List<IConcreteReinforcementBondElement>();
                IList<IFemElement2D> femElements2D = new List<IFemElement2D>();
                // Maps a bond or 2D element Id back to the reinforcement element it belongs to.
                // The result's element Id is resolved through this map later.
                IDictionary<int, int> reinfIds = new Dictionary<int, int>();
                foreach (var femElem1D in femElems1dForGroup)
                {
                    int bondId;
                    if (!analysisModel.BondElementIds.TryGetValue(femElem1D.Id, out bondId))
                        continue;

                    // An Id is first matched against bond elements. Only if none matches is it
                    // looked up among the FEM 2D elements.
                    var bondElem = analysisModel.BondElements.FirstOrDefault(b => b.Id == bondId);
                    if (bondElem != null)
                    {
                        bondElements.Add(bondElem);
                        reinfIds[bondId] = femElem1D.Id;
                    }
                    else
                    {
                        var elem2D = analysisModel.FemElements2D.FirstOrDefault(e => e.Id == bondId);
                        if (elem2D != null)
                        {
                            femElements2D.Add(elem2D);
                            reinfIds[bondId] = femElem1D.Id;
                        }
                    }
                }

                foreach (var bondElem in bondElements)
                {
                    var bondResults = resultReader.GetResultForElement(bondElem);
                    IList<ResultBondElement2D> stageResults = new List<ResultBondElement2D>();
                    // Same stage rule as above: -1 keeps all results, otherwise only the first
                    // result with the matching stage.
                    if (stage == -1)
                        stageResults = bondResults;
                    else
                        stageResults = bondResults.Where(r => r.Stage == stage).Take(1).ToList();

                    foreach (var bondResult in stageResults)
                    {
                        int reinfId;
                        // Recovers the reinforcement element that this bond result belongs to.
                        reinfIds.TryGetValue(bondResult.Element.Id, out reinfId);
                        IFemElement1D femElem1D = femElems1dForGroup.FirstOrDefault(el => el.Id == reinfId);
                        ResultElement1D res = new ResultElement1D(femElem1D, bondResult.Id);

                        ResultElement1DPosition position = null;
                        // The position type follows the requested result kind. Strains use the
                        // strain position subclass.
                        if (resultType == ResultElement1DReader.ResultType.Strains)
                            position = new ResultElement1DStrainPosition(0f, 0);
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                            position = new ResultElement1DPosition(0f, 0);
                        // The start position copies values from the bond result's node at the
                        // reinforcement element's begin node.
                        var node = bondResult.Nodes.FirstOrDefault(nd => nd.Id == femElem1D.BeginNode);
                        foreach (var layer in layers)
                            position[layer.Item1] = node[layer.Item2];
                        res.FromPositions.Add(position);

                        if (resultType == ResultElement1DReader.ResultType.Strains)
                            position = new ResultElement1DStrainPosition(1f, 1);
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                            position = new ResultElement1DPosition(1f, 1);
                        // The end position reads the node at the reinforcement element's end node
                        // the same way.
                        node = bondResult.Nodes.FirstOrDefault(nd => nd.Id == femElem1D.EndNode);
                        foreach (var layer in layers)
                            position[layer.Item1] = node[layer.Item2];
                        res.FromPositions.Add(position);
                        results.Add(res);
                    }
                }

                // 2D elements follow the same rules as bond elements, reading results through the
                // same reader and the same layer map.
                foreach (var femElem in femElements2D)
                {
                    var allResults = resultReader.GetResultForElement(femElem);
                    IList<ResultElement2D> results2D = new List<ResultElement2D>();
                    if (stage == -1)
                        results2D = allResults;
                    else
                        results2D = allResults.Where(r => r.Stage == stage).Take(1).ToList();

                    foreach (var contElem in results2D)
                    {
                        int reinfId;
                        reinfIds.TryGetValue(contElem.Element.Id, out reinfId);
                        IFemElement1D femElem1D = femElems1dForGroup.FirstOrDefault(el => el.Id == reinfId);
                        ResultElement1D res = new ResultElement1D(femElem1D, contElem.Id);

                        ResultElement1DPosition position = null;
                        if (resultType == ResultElement1DReader.ResultType.Strains)
                            position = new ResultElement1DStrainPosition(0f, 0);
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                            position = new ResultElement1DPosition(0f, 0);
                        // Values for relative position 0 come from the 2D result node at the
                        // element's begin node.
                        var node = contElem.Nodes.FirstOrDefault(nd => nd.Id == femElem1D.BeginNode);
                        foreach (var layer in layers)
                            position[layer.Item1] = node[layer.Item2];
                        res.FromPositions.Add(position);

                        if (resultType == ResultElement1DReader.ResultType.Strains)
                            position = new ResultElement1DStrainPosition(1f, 1);
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                            position = new ResultElement1DPosition(1f, 1);
                        // Values for relative position 1 come from the 2D result node at the
                        // element's end node.
                        node = contElem.Nodes.FirstOrDefault(nd => nd.Id == femElem1D.EndNode);
                        foreach (var layer in layers)
                            position[layer.Item1] = node[layer.Item2];
                        res.FromPositions.Add(position);
                        results.Add(res);
                    }
                }
            }

            // On the net path this holds one record per result of the first contributing node and
            // element. On the fallback path it holds one record per selected bond or 2D result.
            return results;
        }
    }
}
