/*
 * Rebuilds the map from each support to its analysis nodes. Point and distributed supports pass
 * their nodes to DispatchSupportForces or AddPointSupportNodes. Line supports get one spring node
 * per mesh vertex, with a stiffness weighted by the vertex's share of its cells, tied to the mesh
 * by an RBE3 element whose weights come from a FreeLoadMapper unit load. New nodes go into
 * analysisModel.Nodes and element ids come from Assembler. Node ids continue from GetMaxNodeId,
 * read again for each support because earlier supports add nodes.
 */
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Cell = WelmeVan.Cell;
using LoadDirection = GALVENO.StructModel.Loading.LoadDirection;
using Node = AnalysisModel.Node;
using Support = SyneLin.DRDesign.Support;
using SupportDirrection = GALVENO.StructModel.Structure.SupportDirrection;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Each support is handled by its type. A support without an entry in supportNodes gets
		/// none in the result; only the friction path runs without that entry check. When isLinear
		/// is false, a line support's group parameter can switch on gaps.
		/// </summary>
		private void DispatchSupports(ref IDictionary<Support, IList<Node>> supportNodes, bool isLinear)
		{
			Dictionary<Support, IList<Node>> dispatchedNodes = new Dictionary<Support, IList<Node>>();
			// Shared across all supports and filled by DispatchSupportForces through ref; line
			// supports read it before registering an RBE3 element.
			List<int> usedNodeIds = new List<int>();
			foreach (Support e in model.Structure.Supports)
			{
				// Distributed supports are also point supports (they are cast to PointSupport3D
				// below), so they are excluded here and handled by the next branch.
				if (e is PointSupport3D && !(e is DistributedPointSupport3D))
				{
					BearingPlateContext2 plateContext = new BearingPlateContext2();
					PointSupport3D pointSupport = e as PointSupport3D;
					bool flag = supportNodes.ContainsKey(pointSupport);
					// A friction support skips the bearing-plate path even when it has nodes, and
					// goes through AddPointSupportNodes instead.
					if (pointSupport.IsFrictionSupport)
					{
						flag = false;
					}
					plateContext.PlateTypeCode = 0;
					if (flag)
					{
						// The plate lookup matches on the support Id through PlateTypeCode, so the
						// first matching member part must be a BearingPlate3D whose SurfaceMeshes
						// is a List.
						plateContext.PlateTypeCode = pointSupport.Id;
						List<ISurfaceMesh> list = (Enumerable.FirstOrDefault<MemberPart>(model.Structure.MemberParts, plateContext.MatchesBearingPlate) as BearingPlate3D).SurfaceMeshes as List<ISurfaceMesh>;
						Matrix44 transform;
						FreeLoadMapper mapper = DispatchAnalysis(list.FirstOrDefault(), out transform, (DRModel3DHelper.TypeOfSelection)1, ActivationState.Inactive);
						IList<Node> list2 = supportNodes[pointSupport];
						List<Node> list3 = new List<Node>();
						List<Node> list4 = new List<Node>();
						int num2 = GetMaxNodeId(analysisModel);
						// With one node or fewer, no forces are dispatched and the support is
						// registered with an empty list.
						if (list2.Count > 1)
						{
							DispatchSupportForces(mapper, pointSupport, supportNodes, transform, e, ref list4, ref list3, ref usedNodeIds, ref num2, true);
						}
						// Only the first registration for a support is kept.
						if (!dispatchedNodes.ContainsKey(pointSupport))
						{
							dispatchedNodes.Add(pointSupport, list3);
						}
						foreach (Node current in list4)
						{
							analysisModel.Nodes.Add(current);
						}
					}
					if (pointSupport.IsFrictionSupport)
					{
						List<Node> list5 = new List<Node>();
						int num3 = GetMaxNodeId(analysisModel);
						AddPointSupportNodes(pointSupport, supportNodes, ref list5, ref num3);
						if (!dispatchedNodes.ContainsKey(pointSupport))
						{
							dispatchedNodes.Add(pointSupport, list5);
						}
						foreach (Node current2 in list5)
						{
							analysisModel.Nodes.Add(current2);
						}
					}
				}
				if (e is DistributedPointSupport3D)
				{
					DistributedPointSupport3D distributedPointSupport3D = e as DistributedPointSupport3D;
					if (supportNodes.ContainsKey(distributedPointSupport3D))
					{
						// Same flow as the bearing-plate case, but the meshes come from the
						// support itself, with selection type 0 and the last argument false.
						IList<ISurfaceMesh> bearingPlates = distributedPointSupport3D.SurfaceMeshes;
						Matrix44 transform;
						FreeLoadMapper mapper = DispatchAnalysis(bearingPlates.FirstOrDefault(), out transform, (DRModel3DHelper.TypeOfSelection)0, ActivationState.Inactive);
						IList<Node> list6 = supportNodes[distributedPointSupport3D];
						List<Node> list7 = new List<Node>();
						List<Node> list8 = new List<Node>();
						int num4 = GetMaxNodeId(analysisModel);
						if (list6.Count > 1)
						{
							DispatchSupportForces(mapper, (PointSupport3D)distributedPointSupport3D, supportNodes, transform, e, ref list8, ref list7, ref usedNodeIds, ref num4, false);
						}
						if (!dispatchedNodes.ContainsKey(distributedPointSupport3D))
						{
							dispatchedNodes.Add(distributedPointSupport3D, list7);
						}
						foreach (Node current3 in list8)
						{
							analysisModel.Nodes.Add(current3);
						}
					}
				}
				if (e is LineSupport3D)
				{
					LineSupportContext lineContext = new LineSupportContext();
					lineContext.Support = e as LineSupport3D;
					bool flag = supportNodes.ContainsKey(lineContext.Support);
					Dictionary<Tuple<TetraMeshData, IPoint3D>, Tuple<double, Vector3D>> dictionary = new Dictionary<Tuple<TetraMeshData, IPoint3D>, Tuple<double, Vector3D>>();
					Dictionary<Tuple<TetraMeshData, IPoint3D>, NodeLoadSum> dictionary2 = new Dictionary<Tuple<TetraMeshData, IPoint3D>, NodeLoadSum>();
					if (flag)
					{
						// Every stiffness starts at the elastic modulus of the first Solid3D
						// member part that matches the support. Only X, Y and Z can be replaced by
						// the group parameters below; the rotational ones keep this value.
						double stiffnessX = (Enumerable.FirstOrDefault<MemberPart>(model.Structure.MemberParts, lineContext.MatchesSupport) as Solid3D).Material.ElasticModulus;
						double stiffnessY = stiffnessX;
						double stiffnessZ = stiffnessX;
						double stiffnessXX = stiffnessX;
						double stiffnessYY = stiffnessX;
						double stiffnessZZ = stiffnessX;
						bool useGap = false;
						IList<TetraMeshData> allTetraMeshData = lineContext.Support.TetraMeshes;
						// Maps each (mesh, 1-based vertex Id) to every cell that has that vertex
						// among its first three indices. A vertex that is in no cell gets no entry
						// and so no spring.
						Dictionary<Tuple<TetraMeshData, int>, List<Cell>> dictionary3 = new Dictionary<Tuple<TetraMeshData, int>, List<Cell>>();
						foreach (TetraMeshData item in allTetraMeshData)
						{
							foreach (Vertice current4 in item.Vertices)
							{
								foreach (Cell next in item.Cells)
								{
									if (current4.Id == next[0] || current4.Id == next[1] || current4.Id == next[2])
									{
										Tuple<TetraMeshData, int> key = new Tuple<TetraMeshData, int>(item, current4.Id);
										if (!dictionary3.ContainsKey(key))
										{
											List<Cell> list9 = new List<Cell>();
											list9.Add(next);
											dictionary3.Add(key, list9);
										}
										else
										{
											dictionary3[key].Add(next);
										}
									}
								}
							}
						}
						foreach (KeyValuePair<Tuple<TetraMeshData, int>, List<Cell>> item2 in dictionary3)
						{
							// num6 sums a third of TetrahedronVolume over the vertex's cells: two
							// cells giving 0.006 and 0.003 yield 0.002 + 0.001 = 0.003. The normal
							// is the unit cross product of the last cell's two edges from its
							// first vertex, so normals from earlier cells are overwritten.
							double num6 = 0.0;
							Vector3D vector3D = default(Vector3D);
							foreach (Cell item3 in item2.Value)
							{
								TetraMeshData mesh = item2.Key.Item1;
								// Cell indices are 1-based, hence the -1 when indexing Vertices.
								Point3D point3D = mesh.Vertices.ElementAt(item3[0] - 1).Point;
								Point3D point3D2 = mesh.Vertices.ElementAt(item3[1] - 1).Point;
								Point3D point3D3 = mesh.Vertices.ElementAt(item3[2] - 1).Point;
								num6 += Geometry3DHelper.TetrahedronVolume(point3D, point3D2, point3D3) / 3.0;
								Vector3D a = new Vector3D(point3D, point3D2);
								Vector3D b = new Vector3D(point3D, point3D3);
								Vector3D ab = Vector3D.CrossProduct(a, b);
								vector3D = ab.Normalize();
							}
							dictionary.Add(new Tuple<TetraMeshData, IPoint3D>(item2.Key.Item1, item2.Key.Item1.Vertices.ElementAt(item2.Key.Item2 - 1).Point), new Tuple<double, Vector3D>(num6, vector3D));
						}
						Model3DGroup model3DGroup = Enumerable.FirstOrDefault<Model3DGroup>(model.Structure.Model3DGroups, lineContext.GroupContainsSupport);
						if (model3DGroup != null && model3DGroup.HasAttribute<ILineSupportParam>())
						{
							ILineSupportParam lineSupportParam = model3DGroup.GetAttributesOfType<ILineSupportParam>().FirstOrDefault();
							if (lineSupportParam != null)
							{
								// XX, YY and ZZ replace the modulus for X, Y and Z, and are still
								// multiplied by the vertex weight below.
								if (lineSupportParam.IsXXSet)
								{
									stiffnessX = lineSupportParam.XX;
								}
								if (lineSupportParam.IsYYSet)
								{
									stiffnessY = lineSupportParam.YY;
								}
								if (lineSupportParam.IsZZSet)
								{
									stiffnessZ = lineSupportParam.ZZ;
								}
								// Gaps are used only in a nonlinear run, and only when
								// GetShowStiffnessModificator is true.
								if (!isLinear)
								{
									useGap = lineSupportParam.GetShowStiffnessModificator;
								}
							}
						}
						foreach (KeyValuePair<Tuple<TetraMeshData, IPoint3D>, Tuple<double, Vector3D>> item4 in dictionary)
						{
							// Each directional stiffness is the vertex weight times its base
							// value; a weight of 0.003 with a modulus of 210000 gives 630.
							NodeLoadSum nodeLoad = new NodeLoadSum();
							nodeLoad.StiffnessX = item4.Value.Item1 * stiffnessX;
							nodeLoad.StiffnessY = item4.Value.Item1 * stiffnessY;
							nodeLoad.StiffnessZ = item4.Value.Item1 * stiffnessZ;
							nodeLoad.StiffnessXX = item4.Value.Item1 * stiffnessXX;
							nodeLoad.StiffnessYY = item4.Value.Item1 * stiffnessYY;
							nodeLoad.StiffnessZZ = item4.Value.Item1 * stiffnessZZ;
							nodeLoad.IsProcessed = false;
							nodeLoad.Normal = item4.Value.Item2;
							dictionary2.Add(new Tuple<TetraMeshData, IPoint3D>(item4.Key.Item1, item4.Key.Item2), nodeLoad);
						}
						IList<ISurfaceMesh> bearingPlates2 = lineContext.Support.SurfaceMeshes;
						Matrix44 transform;
						FreeLoadMapper mapper = DispatchAnalysis(bearingPlates2.FirstOrDefault(), out transform, (DRModel3DHelper.TypeOfSelection)0, ActivationState.Inactive);
						IList<Node> list10 = supportNodes[lineContext.Support];
						// Support nodes are merged by position within 1E-05. Repeats are removed
						// from analysisModel.Nodes, so each location keeps its first node, which
						// acts as the master for that point.
						Dictionary<IPoint3D, Tuple<Node, bool>> centerPoints = new Dictionary<IPoint3D, Tuple<Node, bool>>(new PointComparer(1E-05));
						List<Node> list11 = new List<Node>();
						int num7 = GetMaxNodeId(analysisModel);
						foreach (Node item5 in list10)
						{
							Node node = item5;
							if (!centerPoints.ContainsKey(node))
							{
								centerPoints.Add(node, Tuple.Create(item5, false));
							}
							else
							{
								list11.Add(item5);
							}
						}
						foreach (Node current5 in list11)
						{
							analysisModel.Nodes.Remove(current5);
						}
						List<Node> list12 = new List<Node>();
						// With a single vertex, or none, no springs are created and the support is
						// registered with an empty list.
						if (dictionary2.Count > 1)
						{
							foreach (KeyValuePair<Tuple<TetraMeshData, IPoint3D>, NodeLoadSum> current2 in dictionary2)
							{
								IPoint3D point = current2.Key.Item2;
								IPoint3D springPoint = current2.Key.Item2;
								// For direction 0 with gaps, the spring node sits 0.01 against the
								// vertex normal instead of on the master node.
								if (lineContext.Support.Direction == (LoadDirection)0 & useGap)
								{
									Vector3D offset = Vector3D.Multiply(current2.Value.Normal, -0.01);
									springPoint = GeomOperation.Add(springPoint, offset);
								}
								// The vertex point must match a support node within the comparer
								// tolerance, otherwise this indexer throws.
								Node masterNode = centerPoints[point].Item1;
								Node springNode = new Node(springPoint as Point3D);
								// A unit load at the vertex, in the plate's local system, is
								// distributed to mesh nodes. A spring and an RBE3 element are made
								// only when that load spreads over more than one node.
								FreeLoadMapper.PointLoad pointLoad = new FreeLoadMapper.PointLoad(transform.TransformToLCS(point), 1.0);
								IList<ForceInNode> forces = mapper.ComputeForces(pointLoad, 2, 1E-05);
								if (forces.Count > 1)
								{
									centerPoints[point] = Tuple.Create(masterNode, true);
									// Ids continue from num7: with a maximum of 120, the first
									// spring gets 121.
									springNode.Id = ++num7;
									if (lineContext.Support.Direction == (LoadDirection)0)
									{
										// For direction 0, the spring is oriented along the vertex
										// normal and the master shares the same local system.
										springNode.LcsId = OrientNodeAndGetId(springNode, current2.Value.Normal);
										masterNode.LcsId = springNode.LcsId;
									}
									IDictionary<SupportDirrection, double> dictionary5 = new Dictionary<SupportDirrection, double>();
									// Directions outside 0 to 5 keep a stiffness of 1E12.
									foreach (SupportDirrection value2 in Enum.GetValues(typeof(SupportDirrection)))
									{
										dictionary5.Add(value2, 1000000000000.0);
									}
									dictionary5[(SupportDirrection)0] = current2.Value.StiffnessX;
									dictionary5[(SupportDirrection)1] = current2.Value.StiffnessY;
									dictionary5[(SupportDirrection)2] = current2.Value.StiffnessZ;
									dictionary5[(SupportDirrection)3] = current2.Value.StiffnessXX;
									dictionary5[(SupportDirrection)4] = current2.Value.StiffnessYY;
									dictionary5[(SupportDirrection)5] = current2.Value.StiffnessZZ;
									IDictionary<SupportDirrection, bool> dictionary6 = new Dictionary<SupportDirrection, bool>();
									foreach (SupportDirrection value4 in Enum.GetValues(typeof(SupportDirrection)))
									{
										// The per-direction flags come straight from the support's
										// indexer.
										dictionary6.Add(value4, e[value4]);
									}
									if (useGap)
									{
										// With gaps, the Z stiffness feeds GetOrComputeValue for a
										// gap between the master and spring nodes, and Z is
										// cleared from the flags passed to CreateSupportSprings.
										int gapValue = GetOrComputeValue(dictionary5[(SupportDirrection)2]);
										AddGap(masterNode.Id, springNode.Id, gapValue);
										dictionary6[(SupportDirrection)2] = false;
									}
									CreateSupportSprings(dictionary6, masterNode.Id, springNode.Id, dictionary5);
									list12.Add(springNode);
									IRbe3Advanced rbe3 = new Rbe3Advanced();
									rbe3.ReferenceNodeId = masterNode.Id;
									rbe3.ReferenceDofs = ResourceStringTable.ReadString(12372);
									rbe3.Id = Assembler.GetNextElementId();
									Assembler.AddElement(rbe3 as AnalysisElemBase, rbe3.Id);
									// Each weight is a force divided by the sum of all forces:
									// 0.5, 0.5 and 1.0 (sum 2) give 0.25, 0.25 and 0.5. Forces
									// within 1E-05 of zero are left out.
									double num8 = forces.Sum((ForceInNode t) => t.Value);
									foreach (ForceInNode item6 in forces)
									{
										if (item6.IsNonZero(1E-05))
										{
											rbe3.AddNode(item6.NodeId, item6.Value / num8, ResourceStringTable.ReadString(12390));
										}
									}
									// The element is added to Assembler in every case, but enters
									// analysisModel.Rbe3Elements only if its master is not in
									// usedNodeIds and it has at least one node.
									if (!usedNodeIds.Contains(masterNode.Id))
									{
										if (rbe3.Nodes.Count > 0)
										{
											analysisModel.Rbe3Elements.Add(rbe3);
										}
									}
								}
							}
							// Masters that received a spring are removed from analysisModel.Nodes
							// and the spring nodes are added; the support is registered with the
							// springs.
							foreach (KeyValuePair<IPoint3D, Tuple<Node, bool>> item7 in centerPoints.Where((KeyValuePair<IPoint3D, Tuple<Node, bool>> d) => d.Value.Item2).ToList())
							{
								analysisModel.Nodes.Remove(item7.Value.Item1);
							}
							foreach (Node item8 in list12)
							{
								analysisModel.Nodes.Add(item8);
							}
						}
						if (!dispatchedNodes.ContainsKey(lineContext.Support))
						{
							dispatchedNodes.Add(lineContext.Support, list12);
						}
						mapper.Dispose();
					}
				}
			}
			// Clear acts on the caller's original dictionary, so other references to it see it
			// empty, before the reference is swapped for the new map.
			supportNodes.Clear();
			supportNodes = dispatchedNodes;
		}
	}
}
