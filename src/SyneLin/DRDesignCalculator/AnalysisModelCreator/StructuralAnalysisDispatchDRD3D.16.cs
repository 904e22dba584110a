/*
 * Turns a point support into finite-element connections: each mesh node of the support gets a
 * numbered anchor node, springs to that anchor, and an RBE3 element that spreads the anchor's
 * reaction over the mesh nodes that take load. For each support node, DispatchSupportForces has
 * the FreeLoadMapper spread either a unit point load or a rectangular area load built by
 * BuildSupportPoints. It then creates springs through CreateSupportSprings and registers the RBE3.
 * The ref lists and the node counter persist across calls and collect anchors and numbers for the
 * caller, while springs, RBE3 elements and gaps go into the shared analysisModel. AddGap adds a
 * gap element between two node numbers.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using SyneLin.DRDesign;
using AnalysisModel;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using Singletons;

using ISurfaceMesh = CI.Geometry3D.ISurfaceMesh;
using IIndexTriangle = CI.Geometry3D.IIndexTriangle;
#endregion

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Walks the mesh nodes of one support. Each node yields a spring-force set, and only a
        /// non-empty set produces an anchor node, springs and possibly an RBE3; every other outcome
        /// leaves the model and the ref arguments untouched.
        /// </summary>
        void DispatchSupportForces(FreeLoadMapper NodalSolver, PointSupport3D support, IDictionary<Support, IList<Node>> nodePlateModelElemMap,
                    Matrix44 ccsToMcsMatrix, Support genericModelSupport,
                    ref List<Node> allAnchorNodes,
                    ref List<Node> nodesWithAnchors, ref List<int> nodesWithAnchorsIDSTMeshNode, ref int nodeCounter,
                    bool rigidtorsebarSpring = false)
        {
            // With no node map there is nothing to look up, so the method returns before changing
            // any ref argument.
            if (nodePlateModelElemMap == null || !nodePlateModelElemMap.Any())
            {
                return;
            }

            IList<Node> nodesOnMeshEdge = StructuralAnalysisUtils.GetNodesFromSupport(nodePlateModelElemMap, support);
            foreach (var node in nodesOnMeshEdge)
            {
                IList<ForceInNode> springForces = null;
                Node nodeOrigin = node;

                if (rigidtorsebarSpring)
                {
                    // A load of magnitude 1.0 at the node, moved from CCS into MCS; the returned
                    // forces are normalized below, so only their ratios matter.
                    FreeLoadMapper.PointLoad pointLoad = new FreeLoadMapper.PointLoad(ccsToMcsMatrix * nodeOrigin, 1.0);
                    springForces = NodalSolver.ComputeForces(pointLoad, 2, 1E-5);
                }
                else
                {
                    // Always the first two edge nodes, whatever the current node, so at least two
                    // nodes are needed here. Their distance becomes the half-length of the load
                    // rectangle: nodes 0.05 apart give a rectangle 0.1 long.
                    Vector3D distributionX = nodesOnMeshEdge[1] - nodesOnMeshEdge[0];
                    double distTemp = distributionX.GetLength();

                    // This determines the dimension of the distribution
                    BuildSupportPoints(nodeOrigin, support, ccsToMcsMatrix, distTemp,
                            out List<IPoint3D> global3DPoints, out List<double> stiffnessesModifiers);

                    IList<FreeLoadMapper.TriangleLoad> triangleLoads = new List<FreeLoadMapper.TriangleLoad>();
                    // The six points and factors form two triangles that together cover the
                    // rectangle built by BuildSupportPoints.
                    triangleLoads.Add(new FreeLoadMapper.TriangleLoad(global3DPoints[0], global3DPoints[1], global3DPoints[2], stiffnessesModifiers[0], stiffnessesModifiers[1], stiffnessesModifiers[2]));
                    triangleLoads.Add(new FreeLoadMapper.TriangleLoad(global3DPoints[3], global3DPoints[4], global3DPoints[5], stiffnessesModifiers[3], stiffnessesModifiers[4], stiffnessesModifiers[5]));
                    springForces = NodalSolver.ComputeForces(triangleLoads, 2, 1E-5);
                }
                Node nodeOnAnchorPoint = Global.GetGroupOfLoads(nodeOrigin);
                // A result with no loaded node gets no new anchor node, springs or link, and
                // nodeCounter stays unchanged.
                if (springForces.Count > 0)
                {
                    // Total force of all loaded nodes, used below to turn each node's force into a
                    // weight.
                    double uctot = springForces.Sum(i => i.N);
                    // Pre-increment: a counter of 10 gives anchor number 11 and leaves the counter
                    // at 11 for the caller.
                    int nodeNumber = ++nodeCounter;
                    nodeOnAnchorPoint.Number = nodeNumber;
                    IDictionary<SupportDirrection, double> supportReactionsTot = new Dictionary<SupportDirrection, double>();
                    foreach (SupportDirrection i in Enum.GetValues(typeof(SupportDirrection)))
                        supportReactionsTot[i] = 1E+15; // Really high value to be sure to be able to accept whatever force
                    // Only the directions the generic model support fixes get a spring; free
                    // directions get none.
                    IDictionary<SupportDirrection, bool> reactToTd = new Dictionary<SupportDirrection, bool>();
                    foreach (SupportDirrection i in Enum.GetValues(typeof(SupportDirrection)))
                        reactToTd[i] = genericModelSupport.IsFixed(i);

                    // The anchor node becomes each spring's End and the mesh node its Start.
                    IList<int> springNodes = CreateSupportSprings(reactToTd, nodeOnAnchorPoint.Number, node.Number, supportReactionsTot);

                    allAnchorNodes.Add(nodeOnAnchorPoint);

                    IRbe3Advanced rbe = new Rbe3Advanced();
                    rbe.MasterNode = nodeOnAnchorPoint.Number;
                    rbe.Dofs = ResourceStringTable.ReadString(12372);
                    rbe.StructElementType = Assembler.HandleStructuralElemTypeData();
                    bool onlyPositive = Assembler.DetermineDesignType(rbe as AnalysisElemBase, rbe.MasterNode);
                    foreach (var s in springForces)
                    {
                        if (s.IsNonZero(1E-5))
                        {
                            // Weight is the node's share of the total: forces 2 and 6 give uctot 8
                            // and weights 0.25 and 0.75. Nodes under the 1E-5 tolerance are left
                            // out.
                            rbe.AddNode(s.Node, s.N / uctot, ResourceStringTable.ReadString(12372));
                        }
                    }

                    // The anchor number is recorded even when the RBE3 has no nodes; such an RBE3
                    // is not added, and its mesh node is not listed in nodesWithAnchors.
                    if (!nodesWithAnchorsIDSTMeshNode.Contains(nodeOnAnchorPoint.Number))
                    {
                        if (rbe.Nodes.Count() > 0)
                        {
                            analysisModel.Rbe3Elements.Add(rbe);
                            nodesWithAnchors.Add(node);
                        }
                        nodesWithAnchorsIDSTMeshNode.Add(nodeOnAnchorPoint.Number);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a rectangle centred on the support position in a local frame and returns it in
        /// MCS as two triangles of three points each, with one stiffness factor per point.
        /// </summary>
        void BuildSupportPoints(IPoint3D support3DPosition, PointSupport3D support, Matrix44 ccsToMcsMatrix,
            double distanceFromCenter, out List<IPoint3D> support3Dpoints, out List<double> stiffnesses)
        {
            var line = support.GetSegments3D.FirstOrDefault();

            ISurfaceMesh surfaceMesh = support.GetSurfaceMesh.FirstOrDefault();
            // Only the first triangle of the first surface mesh sets the local frame and the
            // half-width.
            IIndexTriangle triangle = surfaceMesh.IndexTriangles.FirstOrDefault();

            IPoint3D origin = surfaceMesh.Points[triangle.T1];
            IPoint3D pt2 = surfaceMesh.Points[triangle.T2];
            IPoint3D pt3 = surfaceMesh.Points[triangle.T3];

            // Local X runs from T2 to T3 and local Z from T2 toward T1; both are normalized, so
            // only their directions count.
            Vector3D vectorX = (pt3 - pt2).ToNormalizedVector();
            Vector3D vectorZ = (origin - pt2).ToNormalizedVector();

            Matrix44 distributionMatrix = Matrix44.ConstructRotationMatrix(support3DPosition, vectorX, vectorZ);

            double nodeDistance = distanceFromCenter;
            Vector3D distancev = (origin - pt2);
            // Evaluated left to right as (length / 2) * 1.1: an edge of 0.2 gives a half-width of
            // 0.11.
            double planeDimension = distancev.GetLength() / 2.0*1.1; // Mesh tolerance of 10 percent

            var supportPointInDistribution = distributionMatrix * support3DPosition;
            Point3D p1 = new Point3D(-nodeDistance, -planeDimension, 0);
            Point3D p2 = new Point3D(nodeDistance, -planeDimension, 0);
            Point3D p3 = new Point3D(nodeDistance, planeDimension, 0);
            Point3D p4 = new Point3D(-nodeDistance, planeDimension, 0);

            // Full rectangle area, since its sides are 2 * nodeDistance and 2 * planeDimension:
            // 0.1 and 0.05 give 0.02, so each triangle has 0.01 and the factor is 100.
            double h = 4.0 * nodeDistance * planeDimension;
            double area04 = 0.5 * h;
            double stiffness04Factor = 1.0 / (area04);

            // Distribute it accordingly
            IPoint3D p1g = ccsToMcsMatrix * (distributionMatrix * p1);
            IPoint3D p2g = ccsToMcsMatrix * (distributionMatrix * p2);
            IPoint3D p3g = ccsToMcsMatrix * (distributionMatrix * p3);
            IPoint3D p4g = ccsToMcsMatrix * (distributionMatrix * p4);

            // The rectangle is split along the diagonal p1–p3, so p1 and p3 appear in both
            // triangles.
            support3Dpoints = new List<IPoint3D>(new[]
            {
                p1g, p2g, p3g, p1g, p3g, p4g
            });
            stiffnesses = new List<double>
            {
                stiffness04Factor,
                stiffness04Factor,
                stiffness04Factor,
                stiffness04Factor,
                stiffness04Factor,
                stiffness04Factor,
            };
        }

        /// <summary>
        /// Adds one spring per fixed direction between the mesh node (Start) and the anchor (End),
        /// taking stiffness from the given map. The map must hold every fixed direction, which the
        /// caller ensures by filling all enum values.
        /// </summary>
        private IList<int> CreateSupportSprings(IDictionary<SupportDirrection, bool> reactToTd, int supportID, int permanentSupport, IDictionary<SupportDirrection, double> stiffnesses)
        {
            List<int> anchorNodeNumbers = new List<int>();
            foreach (SupportDirrection i in Enum.GetValues(typeof(SupportDirrection)))
            {
                if (reactToTd.ContainsKey(i) && reactToTd[i])
                {
                    // Needs to connect 2 nodes, otherwise the check for unconnected nodes fails
                    int directionOfTheSprint = (int)i + 1;
                    Spring spring = new Spring();
                    spring.XAngle = directionOfTheSprint;
                    spring.End = supportID;
                    spring.Start = permanentSupport;
                    spring.YAngle = directionOfTheSprint;
                    spring.Stiffness = stiffnesses[i];

                    spring.StructElementType = Assembler.HandleStructuralElemTypeData();
                    bool onlyPositive = Assembler.DetermineDesignType(spring, spring.End);
                    analysisModel.SuportReactions.AddSpring(spring);
                    // Every spring shares one End, so the list repeats the anchor number once per
                    // spring.
                    anchorNodeNumbers.Add(spring.End);
                }
            }
            return anchorNodeNumbers;
        }
        /// <summary>
        /// Adds a gap element whose NodeMain is the first argument and whose Node is the second,
        /// with the given integer Young's modulus.
        /// </summary>
        void AddGap(int node, int mainNode, int concreteYoungModulus)
        {
            AnalysisModel.CGap boltGap = new AnalysisModel.CGap();
            boltGap.NodeMain = node;
            boltGap.Node = mainNode;

            boltGap.YoungModulus = concreteYoungModulus;
            boltGap.StructElementType = Assembler.HandleStructuralElemTypeData();
            bool onlyPositive = Assembler.DetermineDesignType(boltGap, boltGap.NodeMain);
            analysisModel.FE.Add(boltGap);
        }
    }
}
