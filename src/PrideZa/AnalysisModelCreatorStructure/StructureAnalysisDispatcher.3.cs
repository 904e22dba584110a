/*
 * Builds 1D beam finite elements for every part of each member in a design member and adds them to
 * the analysis model. A first pass asks GetSubmemberOffset for shifted end points of each part and
 * records them. A second pass builds the elements and reuses those points, swapped if needed to
 * match the part's own direction; parts with no recorded move take the cardinal-point offset when
 * master nodes are given. Each part's segment is split at connection-derived coordinates plus a
 * uniform mesh, nodes come from AddNode, and each pair of consecutive distinct nodes becomes a
 * beam, after which the end nodes are joined through JoinNodeInHc and AddJointNode.
 */
namespace PrideZa.AnalysisModelCreatorStructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AnalysisModel;
    using AnalysisModelCreator;
    using CI;
    using CI.BasicTypes;
    using CI.CrossSection;
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Loading;
    using CI.Math;
    using CI.ServiceTypes;
    using CI.ServicesCommon;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Structure;
    using CI.StructuralElements;
    using SyneLin.Connections;
    using PrideZa.AnalysisModelCreatorConnection;
    using PrideZa.ConnectionBasicTypes;
    using StructuralModelTools;

    public partial class StructureAnalysisDispatcher
    {
        private void AddFemElements1D(ConnectionAnalysisDispatch connectionGenerator, IDesignMemberInSubStructure designMember, IDictionary<int, Node> masterNodes, IList<IPointSupportNode> supports)
        {
            // Tolerance shared by the direction comparison, the sub-line coordinate search and the
            // removal of near-duplicate relative coordinates.
            double eps = 1e-4;
            IList<IPoint3D> allFeMembers = this.analysisModel.GetFeNodes();
            // Index-to-node lookup built from the FE nodes present before this method adds any;
            // every entry is cast to Node, and ToDictionary throws if two nodes share an index.
            IDictionary<int, Node> nodeIndexDictionary = allFeMembers.ToDictionary(b => (b as Node).Index, b => b as Node);
            IList<Node> newNodes = new List<Node>();
            IDictionary<IElement1D, Tuple<IPoint3D, IPoint3D>> nodeMovements = new Dictionary<IElement1D, Tuple<IPoint3D, IPoint3D>>();
            // All parts of all members are processed here before any element is created, so every
            // recorded move is computed against the model as it was on entry.
            foreach (IMember1D mem in designMember.Items)
            {
                foreach (var set in mem.Items)
                {
                    Tuple<IPoint3D, IPoint3D> movedNodes = this.GetSubmemberOffset(connectionGenerator, set, masterNodes, nodeIndexDictionary);
                    if (movedNodes != null)
                    {
                        nodeMovements.Add(set, movedNodes);
                    }
                }
            }

            foreach (IMember1D mem in designMember.Items)
            {
                // A member split into several parts meshes each part with 5 divisions, a
                // single-part member with 10.
                double meshSize = mem.Items.Count > 1 ? 5 : 10;

                // Null when no support lies at either end of the member.
                IPoint3D supp = this.GetSuppInMember(mem, supports);
                foreach (var set in mem.Items)
                {
                    // A true result skips the part entirely: it gets no elements, no node joins
                    // and no joint node.
                    if (this.AddSubmemberNewNodes(connectionGenerator, set, supp, masterNodes))
                    {
                        continue;
                    }

                    IList<IFemElement1D> cutMemberLines;
                    // Elements are grouped by part id; an existing list for the same id is
                    // extended rather than replaced.
                    if (!this.analysisModel.FemElements1D.TryGetValue(set.Id, out cutMemberLines))
                    {
                        cutMemberLines = new List<IFemElement1D>();
                        this.analysisModel.FemElements1D.Add(set.Id, cutMemberLines);
                    }

                    IPoint3D node1Pos = Point(set.RefLine3D.StartPoint);
                    IPoint3D node2Pos = Point(set.RefLine3D.EndPoint);
                    if (masterNodes != null)
                    {
                        // compare previously move sub-element and current. Moved noded need to correspond to neighbours
                        if (nodeMovements.TryGetValue(set, out Tuple<IPoint3D, IPoint3D> prevNodeMovements))
                        {
                            // Both vectors point from the first end to the second, so a similar
                            // direction means the recorded pair is already in start-to-end order.
                            var actual = (node1Pos - node2Pos).Normalize();
                            var prev = (prevNodeMovements.Item1 - prevNodeMovements.Item2).Normalize();
                            if (actual.SimilarDirectionTo(prev, eps))
                            {
                                node1Pos = prevNodeMovements.Item1;
                                node2Pos = prevNodeMovements.Item2;
                            }
                            else
                            {
                                // node movements probably swapped
                                node1Pos = prevNodeMovements.Item2;
                                node2Pos = prevNodeMovements.Item1;
                            }
                        }
                        else
                        {
                            IMatrix44 transform = AnalysisModelCreatorHelper.TransformationTo3Matrix(set, 0);
                            Vector3D cardinal = transform.Transform(new Vector3D(set.CardinalPointX, set.CardinalPointY, set.CardinalPointZ));
                            Vector3D gravity = transform.Transform(new Vector3D(set.GravityCenterX, set.GravityCenterY, set.GravityCenterZ));

                            // Both ends take the cardinal-point offset, turned into global axes by
                            // the part's transformation, so the shifted line stays parallel.
                            node1Pos += cardinal;
                            node2Pos += cardinal;
                        }
                    }

                    // X of the start point in the part's local axes; with the length of the
                    // possibly shifted segment and that of the reference line it lets
                    // FindSubLineCoordsCyl map break points onto relative coordinates.
                    double startCoord = AnalysisModelCreatorHelper.TransformationTo3Matrix(set, 0d).TransformToLCS(node1Pos).X;
                    ISegment3D nodeSegment = new CylindricalSegment(node1Pos, node2Pos);
                    double totalLength = GeomOperation.GetLength(nodeSegment);
                    double memberLength = GeomOperation.GetLength(set.RefLine3D);

                    IList<double> lineCoords = IPointHelper.FindSubLineCoordsCyl(this.segment(set, false, eps), memberLength, totalLength, startCoord, eps);

                    // Relative 0 and 1 are always present so both segment ends become nodes;
                    // VecPushBackUnique drops a value within eps of one already listed.
                    IPointHelper.VecPushBackUnique(lineCoords, 0d, eps);
                    IPointHelper.VecPushBackUnique(lineCoords, 1d, eps);
                    double step = 1d / meshSize;
                    // The loop includes meshSize, so with 5 it adds 0, 0.2, 0.4, 0.6, 0.8 and 1.0,
                    // of which 0 and 1 are dropped as duplicates.
                    for (int i = 0; i <= meshSize; i++)
                    {
                        double coord = i * step;
                        IPointHelper.VecPushBackUnique(lineCoords, coord, eps);
                    }

                    // sort coords
                    lineCoords.BubbleSort(b => b);

                    // create nodes in memeber line
                    var elemNodes = new List<Node>();
                    IPoint3D newNode = null;
                    foreach (var coord in lineCoords)
                    {
                        // A coordinate for which FindPointOnLine returns false yields no node and
                        // is left out of the chain.
                        if (IPointHelper.FindPointOnLine(nodeSegment, coord, out newNode))
                        {
                            var astranode = this.AddNode(newNode, newNodes, this.analysisModel, connectionGenerator);
                            elemNodes.Add(astranode);
                        }
                    }

                    // create separate line between break
                    for (int li = 0; li < elemNodes.Count - 1; ++li)
                    {
                        Node n1 = elemNodes[li];
                        Node n2 = elemNodes[li + 1];
                        // Neighbours with the same index are skipped, so no zero-length element is
                        // created when AddNode returns one node for two close coordinates.
                        if (n1.Index == n2.Index)
                        {
                            continue;
                        }

                        IFemElement1D elem = AnalysisModelCr.CreateElement(FemElement1DType.Beam);
                        cutMemberLines.Add(elem);

                        elem.Node1 = n1.Index;
                        elem.Node2 = n2.Index;

                        // Stiffness type, releases and cross section depend only on the part, so
                        // every element of one part gets the same values.
                        PhysicalType1DGeneral type1DGeneral = this.GetMaterialFromSubMember(connectionGenerator, set.BaseItem, this.analysisModel);
                        elem.SetStiffnessType(type1DGeneral.Index);
                        elem.SetReleases(connectionGenerator.Release);
                        elem.Length = Node.Distance(n1, n2);

                        // The transformation is taken from the whole part's end points, not from
                        // n1 and n2, so all elements of the part share one web plane, the
                        // transform's Z axis.
                        IMatrix44 transform = connectionGenerator.GetElementTransformation(set, node1Pos, node2Pos);
                        elem.WebPlaneX = transform.AxisZ.X;
                        elem.WebPlaneY = transform.AxisZ.Y;
                        elem.WebPlaneZ = transform.AxisZ.Z;

                        AnalysisModelCreatorHelper.SetCrossSection(elem, transform, set.BaseItem, this.analysisModel.CrossSections);
                        this.analysisModel.Elements1D.Add(elem);
                    }

                    Node startNode = elemNodes[0];
                    Node endNode = elemNodes[elemNodes.Count - 1];
                    // Only the lengths of the cardinal and gravity offset vectors are passed on to
                    // JoinNodeInHc.
                    double cardinalOffset = new Vector3D(set.CardinalPointX, set.CardinalPointY, set.CardinalPointZ).Magnitude;
                    double gravityOffset = new Vector3D(set.GravityCenterX, set.GravityCenterY, set.GravityCenterZ).Magnitude;

                    if (startNode != null)
                    {
                        // The start node is joined both to the start of the member's first part
                        // and to the end of its last part, with a different offset length for
                        // each.
                        this.JoinNodeInHc(connectionGenerator, startNode, mem.Items.FirstOrDefault().RefLine3D.StartPoint, supports, cardinalOffset);
                        this.JoinNodeInHc(connectionGenerator, startNode, mem.Items.Last().RefLine3D.EndPoint, supports, gravityOffset);
                        this.AddJointNode(connectionGenerator, masterNodes, startNode);
                    }

                    if (endNode != null)
                    {
                        // The end node gets the same two joins as the start node, with the offset
                        // lengths swapped between the two member ends.
                        this.JoinNodeInHc(connectionGenerator, endNode, mem.Items.Last().RefLine3D.EndPoint, supports, cardinalOffset);
                        this.JoinNodeInHc(connectionGenerator, endNode, mem.Items.FirstOrDefault().RefLine3D.StartPoint, supports, gravityOffset);
                        this.AddJointNode(connectionGenerator, masterNodes, endNode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node of the first support, in list order, that equals the start of the
        /// member's first part or the end of its last part, else null; the member must have at
        /// least one part, since Last throws on an empty list.
        /// </summary>
        private IPoint3D GetSuppInMember(IMember1D mem, IList<IPointSupportNode> supports)
        {
            foreach (var supp in supports)
            {
                if (mem.Items.FirstOrDefault().RefLine3D.StartPoint == supp.Node)
                {
                    return supp.Node;
                }

                if (mem.Items.Last().RefLine3D.EndPoint == supp.Node)
                {
                    return supp.Node;
                }
            }

            return null;
        }
    }
}
