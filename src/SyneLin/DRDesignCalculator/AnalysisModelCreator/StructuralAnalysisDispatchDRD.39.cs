/*
 * Prepares reinforcement data for the analysis model from shell members: it builds 2D regions from
 * homogeneous groups of the design model, weighs each wall finite element by the share of its area
 * inside each region, and maps element nodes to analysis-model nodes. GetReinforcementRegions
 * yields the kind of region list that BuildElementWeights takes as input, with element weights
 * ranging from 1 down to the clipped area fraction. MapElementToNode works on state shared with
 * the rest of the class: analysisModel, the running nodeCounter and Tolerance. Callers must pass
 * the same mapping dictionaries across calls so each original node gets at most one decentered
 * copy.
 */
using CI;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using CI.GiCL2D;
using AnalysisModel;
using CI.DataModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsBaseCore;
using K2Solver.Model;
using Singletons;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Gets the regions of the homogeneous groups of shell members.
        /// </summary>
        private IList<IRegion2D> GetReinforcementRegions(IReinforcementNetParam netParam)
        {
            // Returned empty, never null, when no homogeneous groups are found.
            IList<IRegion2D> mergedRegions = new List<IRegion2D>();

            IDictionary<int, IList<IRegion2D>> drHomogeneousGroups = GroupCreatorHelper.CreateHomogGroupsByShellMembers(drModel, netParam);

            if (drHomogeneousGroups == null || drHomogeneousGroups.Count == 0)
            {
                return mergedRegions;
            }

            Member2DAttribute member2DAttribute = ((ModelBase)drModel).GetAttribute<Member2DAttribute>();

            double dltVolume;
            // The delta volume comes from the net parameters when the model has no
            // Member2DAttribute or the layer type is not the enum default; the attribute's value
            // is used only when the attribute is present and the layer type is the default.
            if (member2DAttribute == null || netParam.LayerType != default(ConcreteCoverType))
            {
                dltVolume = GiTo2DHelper.GetDeltaConstrainedVolume(netParam);
            }
            else
            {
                dltVolume = GiTo2DHelper.GetDeltaConstrainedVolume(member2DAttribute);
            }

            int constrainedCount = 0;
            GiTo2DHelper.GetDeltaRadiusForConstrainedVolume(netParam.MeshSize, 1d, ref constrainedCount, null);

            foreach (var drHomogeneousGroup in drHomogeneousGroups)
            {
                // For multi-layer nets only the middle layer of the group's regions is converted;
                // a single-layer net uses the group's regions directly. Indexing by the key
                // returns the same list as the pair's value.
                var regions = !netParam.IsSingleLayer ? GiTo2DHelper.GetMiddleLayer(drHomogeneousGroups[drHomogeneousGroup.Key]) : drHomogeneousGroups[drHomogeneousGroup.Key];
                var polygons = new List<Line2D>();

                foreach (var regionKeyPair in regions)
                {
                    // One source region may yield several 2D regions, all kept in one flat list; a
                    // null result or an empty list adds nothing, so groups do not map one-to-one
                    // to output entries.
                    var region = GiTo2DHelper.ToRegion2D(regionKeyPair, null, dltVolume, null, false, true);
                    if (region == null)
                    {
                        continue;
                    }

                    if (region.Count > 0)
                    {
                        mergedRegions.AddRange(region);
                    }
                }
            }

            return mergedRegions;
        }

        /// <summary>
        /// Computes for each region the weights of the wall elements located in it: 1 for an element whose nodes
        /// all lie inside the region, otherwise the share of the element area that lies inside the region.
        /// </summary>
        private IDictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>> BuildElementWeights(
            IList<IRegion2D> regions,
            IDictionary<MemberPart2D, MeshInput2D> memberParts,
            IDictionary<int, Point> nodePositions)
        {
            // Holds one entry per input region, even when no wall element lies in it; a region
            // passed twice makes Add throw.
            IDictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>> weightsOfMergedRegions =
                new Dictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>>();

            //Computing areas of finite element using Multi Polygon cuttings
            ClipperController cc = new ClipperController(5d, 1e+07, true);
            // Non-zero fill is used for both the subject (region) and the clip (element) polygons;
            // the one controller is reused for every partially covered element.
            cc.SubjectFillType = ClipperLib.PolyFillType.pftNonZero;
            cc.ClipFillType = ClipperLib.PolyFillType.pftNonZero;

            ClipperController clipper = cc;

            foreach (IRegion2D currentRegion in regions)
            {
                IList<Tuple<IFemElement2D, double>> tupleWeightsOfMergedRegions = new List<Tuple<IFemElement2D, double>>();

                PointInsideRegion2D pointInsideRegion = currentRegion.GetPointInsideRegion();
                foreach (KeyValuePair<MemberPart2D, MeshInput2D> memberPart in memberParts)
                {
                    // Only Wall2D member parts contribute weights; every other part type is
                    // skipped.
                    if (memberPart.Key is Wall2D)
                    {
                        Dictionary<int, Node> nodesOfMembers = new Dictionary<int, Node>();

                        // Each point of a wall part must be a Node whose id is present in
                        // nodePositions, otherwise the cast or the lookup fails. The inside test
                        // uses a tolerance of 1e-05.
                        foreach (IPoint3D point in memberPart.Value.Points)
                        {
                            var node = point as Node;
                            var nodePosition = nodePositions[node.Id];

                            if (pointInsideRegion.PointIsInside(ref nodePosition, 1e-05))
                            {
                                ShellSlab2DAsWall2D.AddNodeToShell(
                                    nodesOfMembers: nodesOfMembers,
                                    nodeId: node.Id,
                                    node: node);
                            }
                        }

                        foreach (IFemElement2D femElement2D in memberPart.Value.Elements)
                        {
                            var shellElementNodesInside = nodesOfMembers.ContainsKey(femElement2D.I1Node);
                            var jShellElementNodesInside = nodesOfMembers.ContainsKey(femElement2D.JNode);
                            var mShellElementNodesInside = nodesOfMembers.ContainsKey(femElement2D.MNode);
                            // A triangle has no fourth node, so the L flag is the OR of the other
                            // three; when all three are inside it is true and does not block the
                            // full weight of 1.
                            var lShellElementNodesInside = femElement2D.IsQuad
                                ? nodesOfMembers.ContainsKey(femElement2D.LNode) : shellElementNodesInside | jShellElementNodesInside | mShellElementNodesInside;
                        
                            if (shellElementNodesInside && jShellElementNodesInside && mShellElementNodesInside && lShellElementNodesInside)
                            {
                                tupleWeightsOfMergedRegions.Add(Tuple.Create<IFemElement2D, double>(femElement2D, 1));
                            }
                            else
                            {
                                //Calculate a part of area of finite element that is inside analyzed region by cutting polygon (multi-polygon)
                                cc.AddPolygon(currentRegion, ClipperLib.PolyType.ptSubject);

                                // The region is added as subject and the element outline as clip,
                                // and the polygons the controller then holds are summed as the
                                // part of the element inside the region.
                                IPolygon2D finitePolygonElement = new Polygon2D();

                                Point nodeI1Position = nodePositions[femElement2D.I1Node];
                                finitePolygonElement.Add(nodeI1Position);

                                Point nodeJPosition = nodePositions[femElement2D.JNode];
                                finitePolygonElement.Add(nodeJPosition);

                                Point nodeMPosition = nodePositions[femElement2D.MNode];
                                finitePolygonElement.Add(nodeMPosition);

                                double finitePolygonArea = 0d;
                                if (femElement2D.IsQuad)
                                {
                                    Point nodeLPosition = nodePositions[femElement2D.LNode];
                                    finitePolygonElement.Add(nodeLPosition);

                                    // Shoelace area of quad I1-J-M-L, 0.5 * sum of x_i * (y_next -
                                    // y_prev); e.g. the unit square (0,0),(1,0),(1,1),(0,1) gives
                                    // 0.5 * (0 + 1 + 1 + 0) = 1.
                                    finitePolygonArea = 0.5 * (nodeI1Position.X * (nodeJPosition.Y - nodeLPosition.Y) + nodeJPosition.X * (nodeMPosition.Y - nodeI1Position.Y) +
                                    nodeMPosition.X * (nodeLPosition.Y - nodeJPosition.Y) + nodeLPosition.X * (nodeI1Position.Y - nodeMPosition.Y));
                                }
                                else
                                {
                                    // Shoelace area of triangle I1-J-M; e.g. (0,0),(2,0),(0,2)
                                    // gives 0.5 * (0 + 4 + 0 - 0 - 0 - 0) = 2.
                                    finitePolygonArea = 0.5 * (nodeI1Position.X * nodeJPosition.Y + nodeJPosition.X * nodeMPosition.Y +
                                    nodeMPosition.X * nodeI1Position.Y - nodeI1Position.X * nodeMPosition.Y -
                                    nodeJPosition.X * nodeI1Position.Y - nodeMPosition.X * nodeJPosition.Y);

                                }
                                
                                // The sign depends on whether the nodes run clockwise or
                                // counter-clockwise, so only the magnitude is kept; the area is
                                // taken from the element's node order before the polygon is
                                // sorted.
                                finitePolygonArea = finitePolygonArea > 0 ? finitePolygonArea : -finitePolygonArea;

                                finitePolygonElement.SortUsingShoelaceMethod();
                                cc.AddPolygon(finitePolygonElement, ClipperLib.PolyType.ptClip);

                                double finiteElementAreaInsideRegion = 0;

                                foreach (IPolygon2D polygon in cc.Polygons)
                                {
                                    IPolygon2D item1 = polygon;
                                    
                                    item1.SortUsingShoelaceMethod();
                                    Characteristics area = new Characteristics();
                                    
                                    item1.AreaProperties(ref area);
                                    // The ACg value of each polygon's area properties is summed as
                                    // the element area inside the region.
                                    finiteElementAreaInsideRegion += area.ACg;
                                }

                                // Clearing keeps this element's polygons out of the next element's
                                // clipping.
                                cc.Clear();
                                // The weight is the inside area over the element area; e.g. 0.5
                                // inside a triangle of area 2 gives 0.25.
                                tupleWeightsOfMergedRegions.Add(Tuple.Create(femElement2D, finiteElementAreaInsideRegion / finitePolygonArea));
                            }
                        }
                    }
                }

                weightsOfMergedRegions.Add(currentRegion, tupleWeightsOfMergedRegions);
            }

            return weightsOfMergedRegions;
        }

        /// <summary>
        /// Maps the given node of the finite element to a node of the analysis model and registers the element under that node.
        /// When decentered nodes are used, a copy of the node shifted by the tolerance is created once and used instead.
        /// </summary>
        /// <param name="currentFiniteElement">The finite element.</param>
        /// <param name="nodeIdOfMergedRegion">The id of the original node.</param>
        /// <param name="nodesIdsMapping">Maps the ids of the created nodes to the ids of the original nodes.</param>
        /// <param name="createdNodes">Maps the ids of the original nodes to the ids of the created nodes.</param>
        /// <param name="nodesPositionDictionary">The 2D positions of the nodes.</param>
        /// <param name="shellKeyPairs">The finite elements registered under each node.</param>
        /// <param name="useSharedMeshGroup">Whether decentered node copies are used.</param>
        /// <returns>The id of the node the element is registered under.</returns>
        private int MapElementToNode(IFemElement2D currentFiniteElement, int nodeIdOfMergedRegion,
                                                            IDictionary<int, int> nodesIdsMapping, IDictionary<int, int> createdNodes,
                                                            IDictionary<int, Point> nodesPositionDictionary, IDictionary<int, IList<IFemElement2D>> shellKeyPairs, bool useSharedMeshGroup)
        {
            int nodeId = 0;
            // With decentered copies each original node gets one new analysis node, reused on
            // later calls through createdNodes.
            if (useSharedMeshGroup)
            {
                if (!createdNodes.TryGetValue(nodeIdOfMergedRegion, out nodeId))
                {
                    Node newNode = new Node(analysisModel.AllNodes[nodeIdOfMergedRegion] as Point3D);
                    // The z coordinate is set to Tolerance, not offset from the original z, so the
                    // copy sits at that height whatever the source node's z was.
                    newNode.Z = Tolerance; // Make node z decentered

                    // Ids come from the shared nodeCounter, pre-incremented so each new node gets
                    // a fresh id; nodesPositionDictionary.Add throws if that id is already
                    // present.
                    newNode.Id = ++nodeCounter;
                    analysisModel.Nodes.Add(newNode);

                    // The two mappings are kept inverse to each other: nodesIdsMapping leads from
                    // the copy back to the original and createdNodes from the original to the
                    // copy.
                    nodesIdsMapping[newNode.Id] = nodeIdOfMergedRegion;

                    Point nodePositionInCoordS = new Point(newNode.X, newNode.Y);
                    nodesPositionDictionary.Add(newNode.Id, nodePositionInCoordS);

                    nodeId = newNode.Id;
                    createdNodes[nodeIdOfMergedRegion] = nodeId;
                }

                // Elements are appended, so one node collects every element mapped to it across
                // calls; the same element passed twice is listed twice.
                if (!shellKeyPairs.TryGetValue(nodeId, out var shellElements))
                {
                    shellElements = new List<IFemElement2D>();
                    shellKeyPairs.Add(nodeId, shellElements);
                }
                shellElements.Add(currentFiniteElement);

                return nodeId;
            }

            // Without decentered copies no node is created and the element is registered under the
            // original id, which is returned as is.
            nodeId = nodeIdOfMergedRegion;
            if (!shellKeyPairs.TryGetValue(nodeId, out var sharedMeshGroupShellElements))
            {
                sharedMeshGroupShellElements = new List<IFemElement2D>();
                shellKeyPairs.Add(nodeId, sharedMeshGroupShellElements);
            }
            sharedMeshGroupShellElements.Add(currentFiniteElement);
            return nodeId;
        }
    }
}
