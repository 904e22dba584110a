/*
 * Maps each input point of a 2D result model to the closest wall node or polygon point, and
 * gathers the wall plate elements attached to it. GetNodeByPoint first indexes every node and
 * polygon point of the wall plates that belong to this analysis model, linking each to its plates
 * and recording its mapped coordinates in lists sorted by X and by Y. For each input point it then
 * searches those sorted lists within ±0.1 on both axes and keeps the nearest candidate. It merges
 * that candidate's plates into the result dictionary and calls FindNearNodes with a radius of 1.5
 * times the base mesh size.
 */
namespace SyneLin.DRDesignCalculator.Check
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using AnalysisModel;
    using SyneLin.DRDesign;
    using SyneLin.DRDesignCalculator.Result;

    /// <summary>
    /// Tools for mapping points to nodes.
    /// </summary>
    public static partial class CheckValue2DTools
    {
        /// <summary>
        /// Returns null when the model is not 2D, and an empty dictionary when no input points are
        /// given. Every node id met must be present in mappedNodes, and every polygon point id in
        /// mappedPoints, or the indexer lookup fails.
        /// </summary>
        public static IDictionary<NodeKey, IList<Tuple<NodeKey, IList<IAnalysisElemBase>>>> GetNodeByPoint(
            IDRDResult result,
            IList<Point> inputPoints,
            IDictionary<int, Point> mappedNodes,
            IDictionary<int, Point> mappedPoints,
            double baseMeshSize)
        {
            // Only a 2D model exposes the Members that are tested against Wall2D below.
            if (!(result.Model is SyneLin.DRDesign.IDRModel2D model2D))
            {
                return null;
            }

            // Keyed by the chosen NodeKey; each value is a list of (key, attached plates) pairs.
            var resultList = new Dictionary<NodeKey, IList<Tuple<NodeKey, IList<IAnalysisElemBase>>>>();
            IList<IAnalysisElemBase> item;

            if (inputPoints == null || inputPoints.Count == 0)
            {
                return resultList;
            }

            int modelId = result.AnalysisModel.Id;

            var mappedNodesOrder = new List<Tuple<int, double>>();
            var mappedPointsOrder = new List<Tuple<int, double>>();

            var resultNodes = new Dictionary<NodeKey, IList<IAnalysisElemBase>>();
            // Plates count only when their MpId equals the analysis model Id and some member part
            // containing their Id is a Wall2D.
            foreach (var plate in result.AnalysisModel.FemElements2D)
            {
                var mpId = plate.MpId;
                if (modelId != mpId)
                {
                    continue;
                }

                var member = model2D.Members.FirstOrDefault(m => MemberPartHelper.IsIdInMemberPart(m, plate.Id));
                if (member is Wall2D)
                {
                    var nodes = plate.Nodes;
                    // Quad plates contribute four corner nodes, others only the first three.
                    for (int i = 0; i < (plate.IsSquared ? 4 : 3); i++)
                    {
                        var nodeId = nodes[i];
                        var nodeKey = new NodeKey(nodeId, true);
                        // Coordinates are recorded only the first time a node is seen, while every
                        // plate is added. A node shared by two quads gets both plates but one X
                        // entry and one Y entry.
                        if (!resultNodes.TryGetValue(nodeKey, out item))
                        {
                            item = new List<IAnalysisElemBase>();
                            resultNodes.Add(nodeKey, item);
                            Point nodePoint = mappedNodes[nodeId];
                            mappedNodesOrder.Add(Tuple.Create(nodeId, nodePoint.X));
                            mappedPointsOrder.Add(Tuple.Create(nodeId, nodePoint.Y));
                        }

                        item.Add(plate);
                    }
                }
            }

            foreach (var plate in result.AnalysisModel.FemElements2DPoly)
            {
                var mpId = plate.MpId;
                if (modelId != mpId)
                {
                    continue;
                }

                var member = model2D.Members.FirstOrDefault(m => MemberPartHelper.IsIdInMemberPart(m, plate.Id));
                if (member is Wall2D)
                {
                    // Polygon elements add only their NearestNode, keyed as a node (true), so they
                    // share entries with plate corners.
                    var nodeId = plate.NearestNode;
                    var nodeKey = new NodeKey(nodeId, true);
                    if (!resultNodes.TryGetValue(nodeKey, out item))
                    {
                        item = new List<IAnalysisElemBase>();
                        resultNodes.Add(nodeKey, item);
                        Point nodePoint = mappedNodes[nodeId];
                        mappedNodesOrder.Add(Tuple.Create(nodeId, nodePoint.X));
                        mappedPointsOrder.Add(Tuple.Create(nodeId, nodePoint.Y));
                    }

                    item.Add(plate);
                }
            }

            // Sorting by coordinate allows range searches within a tolerance. The two lists are
            // sorted independently, so each keeps its node id alongside the value.
            mappedNodesOrder = mappedNodesOrder.OrderBy(t => t.Item2).ToList();
            mappedPointsOrder = mappedPointsOrder.OrderBy(t => t.Item2).ToList();

            var mappedPointsOrder2 = new List<Tuple<int, double>>();
            var mappedPointsOrder3 = new List<Tuple<int, double>>();

            foreach (var plate in result.AnalysisModel.FemElements2DPoly)
            {
                var mpId = plate.MpId;
                if (modelId != mpId)
                {
                    continue;
                }

                var member = model2D.Members.FirstOrDefault(m => MemberPartHelper.IsIdInMemberPart(m, plate.Id));
                if (member is Wall2D)
                {
                    var points = plate.Points;
                    foreach (var point in points)
                    {
                        // Polygon points are keyed with false, so a point id equal to a node id
                        // stays a separate entry.
                        var nodeKey = new NodeKey(point, false);
                        if (!resultNodes.TryGetValue(nodeKey, out item))
                        {
                            item = new List<IAnalysisElemBase>();
                            resultNodes.Add(nodeKey, item);
                            Point nodePoint = mappedPoints[point];
                            mappedPointsOrder2.Add(Tuple.Create(point, nodePoint.X));
                            mappedPointsOrder3.Add(Tuple.Create(point, nodePoint.Y));
                        }

                        item.Add(plate);
                    }
                }
            }

            mappedPointsOrder2 = mappedPointsOrder2.OrderBy(t => t.Item2).ToList();
            mappedPointsOrder3 = mappedPointsOrder3.OrderBy(t => t.Item2).ToList();

            foreach (var inputPoint in inputPoints)
            {
                int resultX1 = -1;
                int resultX2 = -1;
                int resultY1 = -1;
                int resultY2 = -1;

                // The window is ±0.1 on each axis, and && skips the Y search when no X match
                // exists.
                bool isNode = mappedNodesOrder.TryGetMinMaxIndex(inputPoint.X - 0.1, inputPoint.X + 0.1, out resultX1, out resultX2) &&
                       mappedPointsOrder.TryGetMinMaxIndex(inputPoint.Y - 0.1, inputPoint.Y + 0.1, out resultY1, out resultY2);
                IList<int> nodes = null;
                if (isNode)
                {
                    nodes = mappedNodesOrder.GetValuesByIndexes(resultX1, resultX2, mappedPointsOrder, resultY1, resultY2);
                }

                int resultNodeId = -1;
                bool isResultNode = true;
                var dist = double.MaxValue;
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        Point pointNode = mappedNodes[node];
                        var vector = inputPoint - pointNode;
                        var distNode = vector.Length;
                        // The first candidate is always taken. After that only a strictly smaller
                        // distance wins, so on a tie the earlier candidate stays.
                        if (resultNodeId == -1 || distNode < dist)
                        {
                            resultNodeId = node;
                            dist = distNode;
                            isResultNode = true;
                        }
                    }
                }

                resultX1 = -1;
                resultX2 = -1;
                resultY1 = -1;
                resultY2 = -1;

                bool isPoint = mappedPointsOrder2.TryGetMinMaxIndex(inputPoint.X - 0.1, inputPoint.X + 0.1, out resultX1, out resultX2) &&
                       mappedPointsOrder3.TryGetMinMaxIndex(inputPoint.Y - 0.1, inputPoint.Y + 0.1, out resultY1, out resultY2);
                IList<int> points = null;
                if (isPoint)
                {
                    points = mappedPointsOrder2.GetValuesByIndexes(resultX1, resultX2, mappedPointsOrder3, resultY1, resultY2);
                }

                if (points != null)
                {
                    foreach (var node in points)
                    {
                        Point pointNode = mappedPoints[node];
                        var vector = inputPoint - pointNode;
                        var distPoint = vector.Length;
                        // Points compete against the best node distance carried over. A point
                        // replaces a node only when strictly closer, for example a point 0.03 away
                        // beats a node 0.05 away, and isResultNode becomes false.
                        if (resultNodeId == -1 || distPoint < dist)
                        {
                            resultNodeId = node;
                            dist = distPoint;
                            isResultNode = false;
                        }
                    }
                }

                // With no candidate in either window, the key stays (-1, true).
                var resultNodeKey = new NodeKey(resultNodeId, isResultNode);

                // The chosen key is paired with its plate list from resultNodes.
                var newArray = new List<Tuple<NodeKey, IList<IAnalysisElemBase>>>
                {
                    Tuple.Create(resultNodeKey, resultNodes.TryGet(resultNodeKey)),
                };
                var tryPoints = newArray;
                // When an earlier input point already chose the same key, its plates are merged in
                // instead of replacing the stored pairs.
                if (resultList.TryGetValue(resultNodeKey, out var tryNodes))
                {
                    var resultPoints2 = tryNodes;
                    foreach (var pair in tryPoints)
                    {
                        var key = pair.Item1;
                        var value = pair.Item2;
                        var keyResultNodes = tryNodes.FirstOrDefault(t => t.Item1.Equals(key));
                        if (keyResultNodes == null)
                        {
                            resultPoints2.Add(pair);
                            continue;
                        }

                        // A missing plate list is treated as empty.
                        foreach (var element in value ?? new List<IAnalysisElemBase>())
                        {
                            // Plates are compared by reference, so one already present is not
                            // added twice.
                            if (keyResultNodes.Item2.FirstOrDefault(e => element == e) == null)
                            {
                                keyResultNodes.Item2.Add(element);
                            }
                        }
                    }
                }
                else
                {
                    // On first use the new list itself is stored, so FindNearNodes below works on
                    // the stored list. In the merge branch tryPoints is the new one-item list, not
                    // the stored one.
                    resultList[resultNodeKey] = tryPoints;
                }

                // find near points
                var inputPoint2 = inputPoint;
                // A foreach variable cannot be passed by ref, hence the local copy. The search
                // radius is 1.5 × baseMeshSize, for example 0.3 for a mesh size of 0.2.
                FindNearNodes(tryPoints, resultNodeKey, ref inputPoint2, resultNodes, baseMeshSize * 1.5, mappedNodes, mappedPoints);
            }

            return resultList;
        }
    }
}
