/*
 * For each Point3DLink in the solver data that sits on a known point node, the method finds the
 * nearest hanging segment end and gives the node the coordinate system found at the segment's far
 * end. It then adds a beam from the node to that segment's node, using a new physical type that
 * copies the cross section and material of an existing element. A unit load spread over a circle
 * of radius loadRadius is mapped onto the closest solid surface mesh, and the resulting forces
 * become weights of an RBE3 element driven by the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.DRDesign;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		private void AssignLoadsToNodes(double loadRadius, IDictionary<Support, IList<AnalysisModel.Node>> elementNodes)
		{
			// Holds memberIndex values already handled; a link is added to rbePoints only the
			// first time its memberIndex appears.
			List<int> removedNodes = new List<int>();
			List<Point3DLink> rbePoints = new List<Point3DLink>();

			foreach (SolverData item in model.Data.SolverData)
			{
				if (item is Point3DLink pl && pl.Point != null)
				{
					// A point node matches when its key lies within 1e-5 of the link point; links
					// with no match are skipped by the null check below.
					var basicNode = PointNodes.FirstOrDefault(i => i.Key.DistanceFromPoint(pl.Point) < 1e-5);
					var selectedNode = basicNode.Value;
					// Finds the support element node with the same Key, so it gets the same
					// coordinate system as the point node.
					var testNode = selectedNode == null ? null : elementNodes.SelectMany(j => j.Value).FirstOrDefault(j => j.Key == selectedNode.Key);
					if (selectedNode != null)
					{
						double distance = double.MaxValue;
						var memberStart = new Point3D();
						var memberEnd = new Point3D();
						int memberIndex = int.MaxValue;
						foreach (MemberPart item2 in model.Data.MemberParts)
						{
							if (item2 is Hanging3D)
							{
								// Links already recorded in rbePoints skip the segment search,
								// leaving memberStart and memberEnd at their default points.
								if (rbePoints.Contains(pl))
									continue;
								foreach (SegmentInfo3D segment in (item2 as Hanging3D).GetSegments(model.Data))
								{
									double tempDist1 = pl.Point.DistanceFromPoint(segment.StartPt);
									double tempDist2 = pl.Point.DistanceFromPoint(segment.EndPt);
									// Keeps the nearer end of the segment as memberStart and the
									// other end as memberEnd, updating only when this segment
									// beats the best distance so far.
									var tempDist = tempDist1 < tempDist2 ? tempDist1 : tempDist2;
									if (tempDist < distance)
									{
										distance = tempDist;
										memberStart = tempDist1 < tempDist2 ? segment.StartPt : segment.EndPt;
										memberEnd = tempDist1 > tempDist2 ? segment.StartPt : segment.EndPt;
										// Takes the Id of the first point of the node pair whose
										// two points match memberStart and memberEnd in that
										// order.
										memberIndex = NodePairs.FirstOrDefault(i => i.Item1.DistanceFromPoint(memberStart) < 1e-5 && i.Item2.DistanceFromPoint(memberEnd) < 1e-5).Item1.Id;
									}
								}
							}
						}
						// The coordinate system used is the one whose origin lies at memberEnd.
						AnalysisModel.ICord2R activeCord = analysisModel.CoordinateSystems.FirstOrDefault(i => i.Origin.DistanceFromPoint(memberEnd) < 1e-5);
						var nodesOnLine = analysisModel.Nodes.Where(i => i.DistanceFromPoint(memberEnd) < 1e-5).Select(i => i as AnalysisModel.Node).ToList();
						selectedNode.CoordinateSystemId = activeCord.Id;
						if (testNode != null)
							testNode.CoordinateSystemId = activeCord.Id;
						// The element among the nodes at memberEnd supplies the base physical type
						// copied below.
						FemElement1D element = FindElement1D(nodesOnLine);
						PhysicalType1DGeneral basePhysicalType = analysisModel.PhysicalTypes1D.FirstOrDefault(i => i.Id == element.PhysicalType);
						var physicalType = new PhysicalType1DGeneral();
						physicalType.Id = Calculator.GetNextId();
						physicalType.CrossSection = basePhysicalType.CrossSection;
						physicalType.Material = basePhysicalType.Material;
						analysisModel.PhysicalTypes1D.Add(physicalType);
						Calculator.Register(physicalType, physicalType.Id);
						var connection = new FemElement1D(FemElement1DType.Beam);
						connection.Id = Assembler.GetNextId();
						connection.BeginNode = selectedNode.Id;
						connection.EndNode = memberIndex;
						connection.PhysicalType = physicalType.Id;
						// Beam length is the distance from the link node to the nearer segment
						// end.
						connection.Length = selectedNode.DistanceFromPoint(memberStart);
						analysisModel.Elements1D.Add(connection);
						Assembler.Register(connection, connection.Id);
						ISurfaceMesh groubOfTriangles = null;
						double minDistance = double.MaxValue;
						// Across all solids, keeps the mesh with the smallest value returned by
						// Normalize on the offset from memberStart to each triangle's closest
						// point.
						foreach (Solid3D solid in model.Data.MemberParts.OfType<Solid3D>())
						{
							List<double> distValues = new List<double>();
							ISurfaceMesh sm = FindClosestMesh(solid.Id, memberStart);
							foreach (IIndexTriangle triangle in sm.IndexTriangles)
							{
								IPoint3D pt = GeomOperation.GetClosestPointOnTriangle(memberStart, sm.Points[triangle.T1], sm.Points[triangle.T2], sm.Points[triangle.T3]);
								Vector3D vec = pt.Subtract(memberStart);
								distValues.Add(vec.Normalize());
							}
							if (distValues != null && distValues.Any())
							{
								distValues.Sort();
								double minDist = distValues.FirstOrDefault();
								if (minDist < minDistance)
								{
									minDistance = minDist;
									groubOfTriangles = sm;
								}
							}
						}
						if (!(groubOfTriangles is null))
						{
							// The returned matrix maps memberStart into the mesh's local frame,
							// and only its X and Y are used, so the circle lies in that frame's z
							// = 0 plane.
							FreeLoadMapper lc = DispatchAnalysis(groubOfTriangles, out Matrix44 matrixTemp, DRModel3DHelper.TypeOfSelection.TrianglesInNode, default(ActivationState));
							var rotatedIntersect = matrixTemp.Transform(memberStart);
							var circles = new System.Windows.Point(rotatedIntersect.X, rotatedIntersect.Y).ComputeCirclePoints(loadRadius);
							List<FreeLoadMapper.PointLoad> list_lp = new List<FreeLoadMapper.PointLoad>();
							int lenghtPoints = circles.Count;
							foreach (var point in circles)
							{
								// Each circle point carries 1/n, so the load totals 1; with 8
								// points each gets 0.125.
								var transformpoint = new FreeLoadMapper.PointLoad(new Point3D(point.X, point.Y, 0), 1.0 / lenghtPoints);
								list_lp.Add(transformpoint);
							}
							var reactionForce = lc.ComputeForces(list_lp, 2, 1e-5);
							double totalforce = reactionForce.Sum(i => i.Force);
							IRbe3Advanced rbe = new AnalysisModel.Rbe3Advanced();
							rbe.DependentNode = selectedNode.Id;
							rbe.Dofs = ResourceStringTable.ReadString(12361);
							rbe.Id = Assembler.GetNextId();
							Assembler.Register(rbe as AnalysisElemBase, rbe.Id);
							foreach (var force in reactionForce)
							{
								if (force.IsNonZero(1e-5))
								{
									// Weights are each force divided by the total. For example,
									// forces 0.6, 0.3 and 0.1 give weights 0.6, 0.3 and 0.1, and
									// forces within 1e-5 of zero add no node.
									rbe.AddIndependantNode(force.CoordIndex, force.Force / totalforce, ResourceStringTable.ReadString(12361));
								}
							}

							analysisModel.Rbe3Elements.Add(rbe);
						}
						if (!removedNodes.Contains(memberIndex))
						{
							removedNodes.Add(memberIndex);
							rbePoints.Add(pl);
						}
					}
				}
			}
		}
	}
}
