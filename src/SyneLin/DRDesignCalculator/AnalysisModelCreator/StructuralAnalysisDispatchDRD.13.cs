/*
 * Ties the mesh nodes of each bearing plate to the meshes of the parts it connects to, using
 * multi-point constraints. For each plate, connection lines that join it to exactly one other
 * meshed part supply two things: the plate nodes on segments near-perpendicular to the plate
 * direction, and the other part's near-perpendicular segments, which are joined into polylines. A
 * FreeLoadMapper over the neighbouring meshes turns a unit load at each plate node on those
 * polylines into node forces. Node pairs already tied are dropped before CreateMpcForNode adds the
 * constraint to analysisModel.
 */
using SyneLin.DRDesign;
using AnalysisModel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModelCreator;
using static AnalysisModelCreator.MpcUtils;
using CI;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.Common;
using CI.MathRS;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void DispatchStructuralAnalysis()
		{
			MeshInput2D meshInput;
			// Shared by every plate in the loop, so a node pair tied for one plate is not tied
			// again for a later one.
			IList<Tuple<int, int>> doubleWasherNodeIds = new List<Tuple<int, int>>();
			// Iterates a snapshot of MemberPartResults.
			foreach (KeyValuePair<MemberPart2D, MeshInput2D> mpp in MemberPartResults.ToList())
			{
				var memberPart = mpp.Key;
				if (memberPart is BearingPlate2D bearingPlate)
				{
					var nodes = new List<IFemElement2D>();
					var nodesDispatched = new List<IPoint3D>();
					var nodesBearingPlate = new List<IPoint3D>();
					List<ConnectionLineSegment> conToMemberSides = new List<ConnectionLineSegment>();
					IEnumerable<ConnectionLine2D> allConnectionLinesToMember = drModel.GetAllMembers().OfType<ConnectionLine2D>();
					foreach (var conline in allConnectionLinesToMember.Where(cline => cline.Items.Count == 2))
					{
						var memberPartToSegments = conline.GetMemberParts2dToConnectionLineSegments();
						if (memberPartToSegments.Count == 2)
						{
							// Skips lines that do not involve this plate; only lines joining
							// the plate to one other part are handled here.
							if (!memberPartToSegments.Any(p => p.Key == memberPart)) continue;
							var m = memberPartToSegments.First(p => p.Key == memberPart);
							var w = memberPartToSegments.First(p => p.Key != memberPart);

							if (MemberPartResults.TryGetValue(w.Key, out meshInput))
							{
								// Except keeps each neighbouring node once; these nodes and
								// elements form the mesh the mapper distributes loads onto.
								nodesDispatched.AddRange(meshInput.Nodes.Except(nodesDispatched));
								nodes.Add(meshInput.Element);
								foreach (var connectionLine in m.Value)
								{//rotation
									var rotation = Vector.AngleBetween((Point)connectionLine.Segment.EndPoint - connectionLine.StartPoint, bearingPlate.Direction);
									var modulo = Math.Abs(rotation % 180);
									// AngleBetween gives degrees; e.g. -91 gives |-91 % 180| = 91
									// and is kept, 45 is skipped, so only segments within 2
									// degrees of perpendicular count.
									if (modulo > 92 || modulo < 88) continue;
									// Plate nodes on these segments are the candidates to be
									// constrained.
									var isectPointir = mpp.Value.Mesh.GetNodesOnSegment(connectionLine.Segment);
									nodesBearingPlate.AddRange(isectPointir.Except(nodesBearingPlate));
								}
								foreach (var connectionLine in w.Value)
								{//rotation
									var rotation = Vector.AngleBetween((Point)connectionLine.Segment.EndPoint - connectionLine.StartPoint, bearingPlate.Direction);
									var modulo = Math.Abs(rotation % 180);
									if (modulo > 92 || modulo < 88) continue;
									// The neighbour's perpendicular segments become the contact
									// edges passed to GetWeldPoly.
									if (!conToMemberSides.Any(p => p == connectionLine)) conToMemberSides.Add(connectionLine);
								}
							}

						}
					}
					var topPointsTop = GetWeldPoly(conToMemberSides);
					var meshProcessor = new FreeLoadMapper(nodesDispatched, nodes, 2);
					foreach (Node item in nodesBearingPlate.OfType<Node>())
					{
						List<FreeLoadMapper.PointLoad> segmentsOri = new List<FreeLoadMapper.PointLoad>();
						List<FreeLoadMapper.EdgeLoad> nodesNormal = new List<FreeLoadMapper.EdgeLoad>();

						Point compPointNode = new Point(item.X, item.Y);
						// The first polyline matching the node adds a unit point load and stops
						// the search.
						foreach (IPolyLine2D polyLine2d2 in topPointsTop)
						{
							double num = polyLine2d2.Distance(compPointNode, 1E-06);
							if (num.IsEqual(0.0, 1E-06) || (num.IsPositive(1E-06) && polyLine2d2.StartPoint.IsEqual((IdaComPoint2D)compPointNode, 1E-06)))
							{
								segmentsOri.Add(new FreeLoadMapper.PointLoad(item, 1.0));
								break;
							}
						}
						// Spreads that load over the neighbouring mesh; each returned force names
						// a target node index.
						IList<ForceInNode> list = meshProcessor.ComputeForces(segmentsOri, nodesNormal, null, 2, 1E-05);
						foreach (ForceInNode contact in list.ToList())
						{
							// Matches a pair in either order, so (5, 12) already recorded also
							// blocks (12, 5).
							if (doubleWasherNodeIds.Any(p =>
							{
								int nodeIndex = AnalysisModelWrapper.GetNodeIndex(item);
								if (p.Item1 == nodeIndex)
								{
									return p.Item2 == contact.NodeIndex;
								}
								if (p.Item2 == nodeIndex)
								{
									return p.Item1 == contact.NodeIndex;
								}
								return false;
							}))
							{
								// Safe during iteration because the loop walks a ToList copy.
								list.Remove(contact);
							}
							else
							{
								doubleWasherNodeIds.Add(Tuple.Create<int, int>(AnalysisModelWrapper.GetNodeIndex(item), contact.NodeIndex));
							}
						}
						// Without remaining forces no constraint is created for this node.
						if (list.Count != 0)
						{
							CreateMpcForNode(item, item, list, analysisModel, null, MpcType.MpcMethod2D);
						}
					}
					// Logged once per plate, after all its nodes are processed.
					meshProcessor.WriteLog();
				}
			}
		}
	}
}
