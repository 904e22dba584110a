/*
 * Builds the support connections of the analysis model for every fixing-device point in
 * NodesByFixingDevice. Each point node is tied either to the surrounding wall mesh by an
 * area-weighted RBE3, or to the reinforcement nodes lying at the foundation distance, which then
 * get single point constraints. Where a fixing-device point also carries point supports, a
 * coincident foundation node is added and joined to it by support springs. One FreeLoadMapper is
 * built from all wall meshes, shared by every point that needs it and released at the end, and
 * nodeCounter is recomputed from the highest node id both before and after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D.Triangulation2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.DRDesign;
using Singletons;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private void BuildStructuralModel(bool decomposeFem, IList<int> multielemNodesUID)
        {
            // With no fixing-device nodes the model is left unchanged, and nodeCounter is not
            // recomputed.
            if (NodesByFixingDevice.Count == 0)
                return;

            // Starting from the highest existing id makes every ++nodeCounter an unused id; with
            // ids up to 40, the next node gets 41.
            nodeCounter = analysisModel.Nodes.Count > 0 ? analysisModel.Nodes.Max(n => n.Id) : 0;
            FreeLoadMapper st = null;
            bool isAnyNullReinforcement = false;
            // Stops at the first point that has no reinforcement entry, because one such point is
            // enough to need the wall mapper.
            foreach (KeyValuePair<Point2D, AnalysisModel.Node> kvpNode in NodesByFixingDevice)
            {
                if (!reinforcementsByPoint.ContainsKey(kvpNode.Key))
                {
                    isAnyNullReinforcement = true;
                    break;
                }
            }

            // The condition matches the per-point mesh branch below, so st is non-null whenever
            // that branch calls st.ComputeForces.
            if (decomposeFem || isAnyNullReinforcement)
            {
                //get node on wall
                List<IPoint3D> wallNodes = new List<IPoint3D>();
                //get quad2d elements on wall
                List<AnalysisModel.IFemElement2D> wallFems = new List<AnalysisModel.IFemElement2D>();

                foreach (Wall2D wall in drModel.Model.Items.OfType<Wall2D>())
                {
                    if (MemberPartResults.TryGetValue(wall, out MeshInput2D meshInput))
                    {
                        // Except returns only distinct nodes not already collected, so a node
                        // shared by two wall meshes is added once, by Except's equality.
                        wallNodes.AddRange(meshInput.Nodes.Except<IPoint3D>(wallNodes));
                        wallFems.AddRange(meshInput.Elements);
                    }
                }
                st = new FreeLoadMapper(wallNodes, wallFems, 2);
            }

            analysisModel.Initialize();

            foreach (KeyValuePair<Point2D, AnalysisModel.Node> kvpNode in NodesByFixingDevice)
            {
                // The filter is keyed on this point and is reused below to find the matching
                // fixing-device point and point supports.
                FixingPointSupportFilter filter = new FixingPointSupportFilter();
                filter.pointNode = kvpNode;

                // An id of -1 marks a node that has no id yet; it gets the next free one.
                if (kvpNode.Value.Id == -1)
                    kvpNode.Value.Id = ++nodeCounter;

                // The Contains check keeps the node from being added twice when it is already in
                // the model.
                if (!analysisModel.Nodes.Contains(kvpNode.Value))
                    analysisModel.Nodes.Add(kvpNode.Value);

                // In the reinforcement branch, this distance selects the nodes that lie exactly
                // that far from the point node, within 1e-5.
                double distToFoundation = foundationDistances[kvpNode.Key];
                if (decomposeFem || !reinforcementsByPoint.ContainsKey(kvpNode.Key))
                {
                    _ = memberPartsByPoint[kvpNode.Key];
                    TriangulateWallPlates(kvpNode.Key.ToPoint(), distToFoundation, 12, out double dError, out IList<Point> points,
                        out IList<Triangle2D> triangles);

                    // The triangulation is planar, so each 2D vertex is lifted to z = 0 before it
                    // is handed to the mapper.
                    Dictionary<Point, Point3D> mapPoints =
                        points.ToDictionary(p => p, p => new Point3D(p.X, p.Y, 0));
                    IList<FreeLoadMapper.TriangleLoad> inter = new List<FreeLoadMapper.TriangleLoad>();

                    foreach (Triangle2D t in triangles)
                    {
                        // Each triangle carries the same dError value at all three corners.
                        inter.Add(new FreeLoadMapper.TriangleLoad(
                            mapPoints[points[t.P1]], mapPoints[points[t.P2]], mapPoints[points[t.P3]],
                            dError, dError, dError
                        ));
                    }

                    IList<AnalysisModel.ForceInNode> foceInNodes = st.ComputeForces(inter, 2, 1e-5);
                    // The total area over all returned nodes is the denominator for the RBE3
                    // weights.
                    double sumArea = foceInNodes.Sum(f => f.Area);
                    // rbe3
                    AnalysisModel.IRbe3Advanced rbe3 = new Rbe3Advanced();
                    // The fixing-point node is the dependent node in all six DOFs, so its motion
                    // follows the weighted wall nodes.
                    rbe3.SetDependentNode(kvpNode.Value.Id);
                    rbe3.DependentDofs = "123456";
                    rbe3.Info = cBushPropertySetter.CreateInfo();
                    cBushPropertySetter.Apply(rbe3 as AnalysisModel.AnalysisElemBase, rbe3.Info);

                    foreach (AnalysisModel.ForceInNode fin in foceInNodes)
                    {
                        // Only nodes inside the wall with positive area are kept. With areas 2, 3
                        // and 5 (sum 10), the weights are 0.2, 0.3 and 0.5. Because sumArea also
                        // counts the excluded nodes, the kept weights can add up to less than 1.
                        if (fin.IsInsideWall(1e-5) && fin.Area > 0)
                            rbe3.AddNode(fin.NodeId, fin.Area / sumArea, "123456");
                    }

                    analysisModel.RigidElements.Add(rbe3);
                }
                else
                {
                    IList<IReinforcement2D> reinforcement2Ds = reinforcementsByPoint[kvpNode.Key];
                    IDictionary<int, string> allowedDirections = new Dictionary<int, string>();
                    HashSet<AnalysisModel.INetReinforcement> netReinf = new HashSet<AnalysisModel.INetReinforcement>();
                    foreach (IReinforcement2D reinf in reinforcement2Ds)
                    {
                        // A mesh-type reinforcement is searched node by node through its 2D
                        // elements. Otherwise, the 1D elements stored for that reinforcement are
                        // used.
                        if (netReinforcements.TryGetValue(reinf.Reinforcement, out AnalysisModel.INetReinforcement net))
                        {
                            if (!netReinf.Contains(net))
                            {
                                foreach (AnalysisModel.IFemElement2D fem in net.Mesh.Elements)
                                {
                                    foreach (int nodeId in fem.Topology.NodeIds)
                                    {
                                        // When a 1D element matches this id through the filter,
                                        // its begin node is tested instead of the mesh node
                                        // itself.
                                        Element1DIdFilter idFilter = new Element1DIdFilter();
                                        idFilter.elementId = nodeId;
                                        IPoint3D n1 = analysisModel.NodesById[idFilter.elementId];
                                        AnalysisModel.IFemElement1D element1D = analysisModel.Elements1D.FirstOrDefault(idFilter.MatchesElement1DId);
                                        if (element1D != null)
                                            n1 = analysisModel.NodesById[element1D.BeginNodeId];

                                        // Only the first match per node id is recorded, and it
                                        // always gets the FixingDirect.Normal direction.
                                        if (!allowedDirections.ContainsKey((n1 as AnalysisModel.Node).Id))
                                        {
                                            if (DrMathUtils.IsEqualDoubleValue(GeomOperation.Distance(kvpNode.Value, n1), distToFoundation, 1e-5))
                                            {
                                                allowedDirections[(n1 as AnalysisModel.Node).Id] = FixingDirect.Normal;
                                            }
                                        }
                                    }
                                }
                                var remove = netReinf.Remove(net);
                            }
                        }
                        else
                        {
                            foreach (AnalysisModel.IFemElement1D element in analysisModel.ReinforcementElements[reinf.Reinforcement])
                            {
                                // Both end nodes of each reinforcement bar element are tested
                                // against the foundation distance.
                                IPoint3D n1 = analysisModel.NodesById[element.BeginNodeId];
                                IPoint3D n2 = analysisModel.NodesById[element.EndNodeId];

                                if (!allowedDirections.ContainsKey((n1 as AnalysisModel.Node).Id))
                                {
                                    if (DrMathUtils.IsEqualDoubleValue(GeomOperation.Distance(kvpNode.Value, n1), distToFoundation, 1e-5))
                                    {
                                        allowedDirections[(n1 as AnalysisModel.Node).Id] = FixingDirect.Normal;
                                    }
                                }

                                if (!allowedDirections.ContainsKey((n2 as AnalysisModel.Node).Id))
                                {
                                    if (DrMathUtils.IsEqualDoubleValue(GeomOperation.Distance(kvpNode.Value, n2), distToFoundation, 1e-5))
                                    {
                                        allowedDirections[(n2 as AnalysisModel.Node).Id] = FixingDirect.Normal;
                                    }
                                }
                            }
                        }
                    }

                    // When no reinforcement node lies at the foundation distance, the point node
                    // is taken out of the model again. The point is skipped entirely, including
                    // the point-support step.
                    if (allowedDirections.Count == 0)
                    {
                        analysisModel.Nodes.Remove(kvpNode.Value);
                        continue;
                    }

                    AnalysisModel.IRbe3Advanced spring = new Rbe3Advanced();
                    spring.SetDependentNode(kvpNode.Value.Id);
                    spring.DependentDofs = "123456";
                    spring.Info = cBushPropertySetter.CreateInfo();
                    cBushPropertySetter.Apply(spring as AnalysisModel.AnalysisElemBase, spring.Info);

                    foreach (KeyValuePair<int, string> item in allowedDirections)
                    {
                        // Every independent node has weight 1. A single node is coupled in all six
                        // DOFs; with several nodes, each uses its recorded direction string.
                        spring.AddNode(item.Key, 1d, allowedDirections.Count == 1 ? "123456" : item.Value);
                    }

                    analysisModel.RigidElements.Add(spring);

                    // A null multielemNodesUID yields one pass with index -1, so exactly one
                    // constraint is made per node.
                    IList<int> indexes = multielemNodesUID ?? new List<int> { -1 };
                    foreach (int index in indexes)
                    {
                        foreach (KeyValuePair<int, string> item in allowedDirections)
                        {
                            AnalysisModel.SinglePointConstraint constraint = new AnalysisModel.SinglePointConstraint();
                            constraint.Initialize();
                            constraint.Index = index;
                            // The shared constraintCounter keeps constraint ids unique across all
                            // fixing points.
                            constraint.Id = ++constraintCounter;
                            constraint.NodeId = item.Key;
                            constraint.SetComponent(5, 0);
                            // Constraints with a real index go straight into the model. Those with
                            // index -1 are queued in supportConstraintPairs with a null support.
                            if (index > -1)
                                analysisModel.Constraints.Add(constraint);
                            else
                                supportConstraintPairs.Add(Tuple.Create<Support, AnalysisModel.SinglePointConstraint>(null, constraint));
                        }
                    }
                }

                // Support springs are added only when a fixing-device point and at least one point
                // support both match this point.
                if (drModel.Model.Items.OfType<FixingDevicePoint2D>().Any(filter.MatchesFixingDevicePoint))
                {
                    IEnumerable<PointSupport2D> pointSupports = drModel.Model.Supports.OfType<PointSupport2D>().Where(filter.MatchesPointSupportNode);
                    if (pointSupports.Any())
                    {
                        // X, Y and the rotation Rz are the fixed directions, and all three get the
                        // same stiffness.
                        IDictionary<SupportDirrection, bool> fixedDirections = new Dictionary<SupportDirrection, bool>();
                        fixedDirections[SupportDirrection.DirX] = true;
                        fixedDirections[SupportDirrection.DirY] = true;
                        fixedDirections[SupportDirrection.DirRz] = true;

                        double totalStiffness = 0;
                        if (decomposeFem || !reinforcementsByPoint.ContainsKey(kvpNode.Key))
                        {
                            IList<MemberPart2D> memberParts = memberPartsByPoint[kvpNode.Key];
                            foreach (MemberPart2D part in memberParts)
                            {
                                // Stiffness is the mean of E times thickness over the member
                                // parts. For example, E = 30000 with thicknesses 0.2 and 0.3 gives
                                // (6000 + 9000) / 2 = 7500, and ×100 gives 750000.
                                totalStiffness += part.Material.ElasticModulus * part.Thickness;
                            }
                            totalStiffness /= memberParts.Count;
                        }
                        else
                        {
                            foreach (IReinforcement2D reinf in reinforcementsByPoint[kvpNode.Key])
                            {
                                // In the reinforcement branch, E times area is summed without
                                // averaging.
                                totalStiffness += reinf.Material.ElasticModulus * reinf.Area;
                            }
                        }
                        totalStiffness *= 100;

                        IDictionary<SupportDirrection, double> stiffnesses =
                            new Dictionary<SupportDirrection, double>();
                        stiffnesses[SupportDirrection.DirX] = totalStiffness;
                        stiffnesses[SupportDirrection.DirY] = totalStiffness;
                        stiffnesses[SupportDirrection.DirRz] = totalStiffness;

                        // The foundation node sits at the same coordinates as the fixing node but
                        // has its own new id. The springs connect the two.
                        AnalysisModel.Node foundNode = new AnalysisModel.Node(kvpNode.Value.X, kvpNode.Value.Y, kvpNode.Value.Z);
                        foundNode.Id = ++nodeCounter;
                        analysisModel.Nodes.Add(foundNode);

                        AddSupportSprings(fixedDirections, kvpNode.Value.Id, foundNode.Id, stiffnesses);

                        // Only the first matching support's angle is used. A non-zero angle
                        // rotates the unit X vector and sets it as the fixing node's local axis.
                        double angle = pointSupports.First().Angle;
                        if (!DrMathUtils.IsZero(angle, 1e-9))
                        {
                            Vector direction = new Vector(1, 0);
                            direction = DrMathUtils.Rotate(direction, angle);
                            direction.Normalize();
                            SetLocalAxis(kvpNode.Value, direction);
                        }

                        foreach (PointSupport2D pSup in pointSupports)
                        {
                            // Every matching support maps to the same foundation node, replacing
                            // any earlier entry for that support.
                            supportNodes[pSup] = new List<AnalysisModel.Node> { foundNode };
                        }
                    }
                }
            }

            // The mapper exists only when one of the mesh branches could run.
            if (st != null)
                st.Release();

            // Nodes were added, and possibly removed when a point had no reinforcement node at the
            // foundation distance, so the counter is brought back to the highest remaining id.
            nodeCounter = analysisModel.Nodes.Count > 0 ? analysisModel.Nodes.Max(n => n.Id) : 0;
        }
    }
}
