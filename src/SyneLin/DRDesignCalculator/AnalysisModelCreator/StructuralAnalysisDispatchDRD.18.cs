/*
 * Turns parts of the 2D design model into solver entities. Point loads on segment lines become
 * nodal forces and moments in a load case, and point supports are mapped to analysis nodes and
 * then handed to the support-applying helpers. Springs, contact gaps and gap properties are given
 * ids, registered and added to the analysis model. The segmentNodes, NodesByFixingDevice,
 * NodesByPoint, supportNodes and pGapNumbersByValue dictionaries are shared across these methods,
 * so loads and supports whose shapes have no mapped node yet are skipped.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;
using SegmentLine2D = SyneLin.DRDesign.SegmentLine2D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Defines FEM model.
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Only PointLoadImpulseToLine2D items are handled; other impulse types in the sequence are
        /// ignored. A load gets entries only when its owner is a SegmentLine2D that already has a
        /// node in segmentNodes, and those entries are appended to the given load case.
        /// </summary>
        private void AddLoadImpulses(AnalysisModel.SolverLoadCase loadCase, IEnumerable<LoadImpulse2D> loadImpulse2Ds)
        {
            foreach (PointLoadImpulseToLine2D load in loadImpulse2Ds.OfType<PointLoadImpulseToLine2D>())
            {
                bool lineNonConformitiesExist = nonConformities.LoadedShapeNonConformity(load);

                //line load
                if (load.ShapeOwner is SegmentLine2D line)
                {
                    AnalysisModel.Node ploadLineNode;
                    
                    if (segmentNodes.TryGetValue(line, out ploadLineNode))
                    {
                        // The comparison is exact, so any offset from the start point leads to the
                        // moment calculation below; a resulting moment near zero is still dropped
                        // by the tolerance check.
                        bool calculateMoment = load.Point != line.StartPoint;

                        var value = PointLoadParametersValue(load.GetValue(), modelSetup.CalculationSetup);

                        #region Forces

                        if (load.Type == LoadType.Force)
                        {
                            // Only X and Y are rotated in the plane by load.Rotation; Z keeps its
                            // value.
                            if (!load.Rotation.IsZero(1e-6))
                            {
                                System.Windows.Vector force = new System.Windows.Vector(value.X, value.Y);
                                force = GeomOperation.Rotate(force, load.Rotation);
                                value.X = force.X;
                                value.Y = force.Y;
                            }

                            // Z is not part of this test, so a force with only a Z component
                            // produces no nodal force entry.
                            if (!value.X.IsZero(1e-6) || !value.Y.IsZero(1e-6))
                            {
                                AnalysisModel.ForceInNode forceNode = new AnalysisModel.ForceInNode();
                                forceNode.ConnectToMember(ploadLineNode.Name);
                                forceNode.LoadCaseId = loadCase.Id;
                                forceNode.X = value.X;
                                forceNode.Y = value.Y;
                                forceNode.Z = value.Z;
                                forceNode.LoadCaseId = loadCase.Id;
                                loadCase.ForcesInNode.Add(forceNode);
                            }

                            if (calculateMoment)
                            {
                                // u and v form the lever arm from the line's node to the point
                                // where the load acts.
                                var p = load.Point.ToWindowsPoint();
                                var u = p.X - ploadLineNode.X;
                                p = load.Point.ToWindowsPoint();
                                var v = p.Y - ploadLineNode.Y;

                                // Planar cross product of lever arm and force gives the moment
                                // about Z; for example, force (0, -10) at u = 2, v = 0 gives m =
                                // -10 * 2 - 0 * 0 = -20.
                                var m = value.Y * u - value.X * v;

                                if (!m.IsZero(1e-6))
                                {
                                    MomentInNode momentInNode = new AnalysisModel.MomentInNode();
                                    momentInNode.ConnectToMember(ploadLineNode.Name);
                                    momentInNode.MX = 0;
                                    momentInNode.MY = 0;
                                    momentInNode.MZ = m;
                                    momentInNode.LoadCaseId = loadCase.Id;
                                    loadCase.MomentsInNode.Add(momentInNode);
                                }
                            }
                        }

                        #endregion Forces

                        #region Moments

                        // A moment entry is created only when Z is non-zero. X and Y are copied
                        // along with it, but a moment that has only X or Y components is dropped.
                        if (load.Type == LoadType.Moment)
                        {
                            if (!value.Z.IsZero(1e-6))
                            {
                                MomentInNode momentInNode = new AnalysisModel.MomentInNode();
                                momentInNode.ConnectToMember(ploadLineNode.Name);
                                momentInNode.MX = value.X;
                                momentInNode.MY = value.Y;
                                momentInNode.MZ = value.Z;
                                momentInNode.LoadCaseId = loadCase.Id;
                                loadCase.MomentsInNode.Add(momentInNode);
                            }
                        }

                        #endregion Moments
                    }
                }
            }
        }

        /// <summary>
        /// Takes the segment tangent at the relative position, scales it to unit length and passes
        /// it to ApplyCordLoad together with the node. The caller's point goes to
        /// GetTangentOnSegment by reference, and the returned id is the node's own ID.
        /// </summary>
        private int CreateNodeOnSegment(AnalysisModel.Node node, ISegment2D segment, ref System.Windows.Point point, double relativePosition)
        {
            System.Windows.Vector direction = segment.GetTangentOnSegment(ref point, relativePosition);
            direction.Normalize();
            ApplyCordLoad(node, direction);
            return node.ID;
        }

        /// <summary>
        /// Creates one spring for each direction that is present and set to true in dirrections,
        /// and returns the new spring ids. The stiffness dictionary needs an entry for every
        /// enabled direction, otherwise the indexer throws.
        /// </summary>
        private IList<int> CreateSprings(IDictionary<SupportDirrection, bool> dirrections,
            int nodeId, int lineId, IDictionary<SupportDirrection, double> stiffness)
        {
            List<int> springs = new List<int>();
            // The loop walks the enum values rather than the dictionary, so springs are created
            // and numbered in the enum's value order whatever order the dictionary keys have.
            foreach (SupportDirrection direction in Enum.GetValues(typeof(SupportDirrection)))
            {
                if (!dirrections.ContainsKey(direction))
                {
                    continue;
                }

                if (!dirrections[direction])
                {
                    continue;
                }

                // The solver direction code is the enum value plus one, so enum value 0 becomes
                // direction 1; that code is used both as the spring's ShapeID and as its
                // XDirection.
                var springDirection = (int)direction + 1;
                Spring spring = new Spring();
                spring.ShapeID = springDirection;
                spring.StartNodeID = nodeId;
                spring.XDirection = springDirection;
                // The spring links the support node to the id passed as lineId, which is stored as
                // the end node.
                spring.EndNodeID = lineId;
                spring.SpringConstant = stiffness[direction];
                // Springs and contact gaps draw ids from the same cBushPropertySetter sequence, so
                // their ids never repeat across the two lists.
                spring.ID = cBushPropertySetter.NextId();
                cBushPropertySetter.Register(spring, spring.ID);
                analysisModel.Springs.Add(spring);

                springs.Add(spring.ID);
            }

            return springs;
        }

        /// <summary>
        /// Adds one contact gap between two nodes that refers to the gap property shapeID, with its
        /// id taken from the sequence shared with springs.
        /// </summary>
        private void CreateContactGap(int startNodeId, int endNodeId, int shapeID)
        {
            CGap gap = new CGap();
            gap.StartNodeID = startNodeId;
            gap.EndNodeID = endNodeId;
            gap.ShapeID = shapeID;
            gap.ID = cBushPropertySetter.NextId();
            cBushPropertySetter.Register(gap, gap.ID);
            analysisModel.CGaps.Add(gap);
        }

        /// <summary>
        /// Caches gap properties by their exact double value: two calls with 0.5 return the same
        /// id, but 0.5 and 0.5000001 create two properties. New properties get a fixed Zmax of
        /// 1e-05 and an id from beamPropertyIds.
        /// </summary>
        private int GetOrCreatePGapNumber(double x)
        {
            int shapeId;
            if (!pGapNumbersByValue.TryGetValue(x, out shapeId))
            {
                PGap load = new PGap();
                load.X = x;
                load.Zmax = 1e-05;
                load.ID = beamPropertyIds.NextId();
                beamPropertyIds.Register(load, load.ID);
                analysisModel.PGaps.Add(load);
                shapeId = load.ID;
                pGapNumbersByValue.Add(x, shapeId);
            }

            return shapeId;
        }

        /// <summary>
        /// Only PointSupport2D supports are handled. The node is looked up first through the
        /// fixing-device map, then through the point map, then in supportNodes, then through the
        /// owner's owner as a segment line or a link. The support is applied to the first node
        /// found; if none is found, nothing is applied.
        /// </summary>
        private void DispatchSupport(SyneLin.DRDesign.Support support, IList<int> connectingShapes, bool consider2ndOrder, bool considerAuxLineSupport)
        {
            var supportShape = support as PointSupport2D;
            if (supportShape == null)
            {
                return;
            }

            bool hasNonConformities = nonConformities.LoadedShapeNonConformity(supportShape);

            var supportDirections = new List<SupportDirrection>();

            IList<AnalysisModel.Node> nodes = null;

            if (NodesByFixingDevice.ContainsKey(supportShape.Owner))
            {
                // A mapped node that is not in analysisModel.Nodes ends processing, so the support
                // is not applied through any other route.
                if (!analysisModel.Nodes.Contains(NodesByFixingDevice[supportShape.Owner]))
                {
                    return;
                }

                var modelNode = NodesByFixingDevice[supportShape.Owner];
                if (modelNode == null)
                {
                    return;
                }

                // An existing supportNodes entry is left as it is, so the first resolution for a
                // support wins.
                if (!supportNodes.ContainsKey(support))
                {
                    var lstNodes = new List<AnalysisModel.Node>();
                    lstNodes.Add(modelNode);
                    supportNodes.Add(support, lstNodes);
                }
            }
            else if (NodesByPoint.ContainsKey(supportShape.Owner))
            {
                if (!analysisModel.Nodes.Contains(NodesByPoint[supportShape.Owner]))
                {
                    return;
                }

                var modelNode = NodesByPoint[supportShape.Owner];
                if (modelNode == null)
                {
                    return;
                }

                if (!supportNodes.ContainsKey(support))
                {
                    var lstNodes = new List<AnalysisModel.Node>();
                    lstNodes.Add(modelNode);
                    supportNodes.Add(support, lstNodes);
                }
            }

            if (!supportNodes.TryGetValue(support, out nodes))
            {
                // The owner's owner is matched by equality among the solver data; the as-cast
                // yields null when it is not a SegmentLine2D, which leads to the link branch.
                var line = drModel.Analysis.SolverDatas.FirstOrDefault(n => n == supportShape.Owner.Owner) as SegmentLine2D;

                if (line != null)
                {
                    if (segmentNodes.TryGetValue(line, out AnalysisModel.Node node))
                    {
                        var linedNodes = new List<AnalysisModel.Node>();
                        linedNodes.Add(node);
                        nodes = linedNodes;
                        supportNodes.Add(support, nodes);
                    }
                }
                else
                {
                    var l = drModel.Analysis.SolverDatas.FirstOrDefault(n => n == supportShape.Owner.Owner) as SyneLin.DRDesign.Point2DLink;
                    if (l != null)
                    {
                        System.Windows.Vector direction;
                        IList<SyneLin.DRDesign.MemberPart2D> neigborMembers;

                        // The direction and neighbour members that are returned are not used here.
                        // supportNodes is checked again afterwards, so the support is applied only
                        // if ResolveLinkNode registered a node for it.
                        ResolveLinkNode(l, consider2ndOrder, considerAuxLineSupport, out direction, out neigborMembers);

                        if (!supportNodes.TryGetValue(support, out nodes))
                        {
                            return;
                        }
                    }
                }
            }

            if (nodes != null)
            {
                if (nodes.Count > 0)
                {
                    // Without connecting shapes the single-node overload is used with -1 and 0;
                    // otherwise the support is applied to the first node together with the
                    // connecting shapes.
                    if (connectingShapes == null)
                    {
                        ApplySupportToNode(support, nodes[0], -1, 0, null);
                    }
                    else
                    {
                        ApplySupportToNodes(support, nodes[0], connectingShapes, 0, null);
                    }
                }
            }
        }
    }
}
