/*
 * Connects every point node in NodesByPoint to the wall shell meshes. Each node gets an id, is
 * added to the analysis model, and is tied to the mesh by an Rbe3Advanced element. The element's
 * slave weights come from spreading a unit load over a contact zone with one FreeLoadMapper built
 * from all wall meshes. The contact zone is a straight stretch of the merged wall boundary when
 * the node's segments touch that boundary, and otherwise a triangulated 12-sided polygon around
 * the point. Loaded-area elements are added when requested, and point supports get a coincident
 * node linked by springs. nodeCounter is re-synced to the model's highest point id at the start
 * and again at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using CI.Geometry2D;
using CI.Geometry3D;
using AnalysisModel;
using CI.Geometry2D.Triangulation2D;
using GALVENO.StructModel.Structure;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <exclude/>
    public partial class StructuralAnalysisDispatchDRD
    {
		/// <summary>
		/// Used as the Dofs string of every RBE element built here.
		/// </summary>
		private const string ResourceString12298 = "resource-string-12298";
		/// <summary>
		/// Used as the DOF string of every slave node added to those elements.
		/// </summary>
		private const string ResourceString12305 = "resource-string-12305";

		/// <summary>
		/// wpps enables the loaded-area step for points that have an entry in loadedAreasByPoint.
		/// </summary>
		private void BuildStructuralModel(bool wpps)
		{
			// With no point nodes, the mapper is never created and nodeCounter keeps its previous
			// value.
			if (NodesByPoint.Count == 0)
			{
				return;
			}

			// New ids continue after the highest existing one, so nodes still holding Id -1 get
			// unique ids below.
			nodeCounter = analysisModel.Points.Count <= 0 ? 0 : analysisModel.Points.Max(point => point.Id);

			List<IPoint3D> nodesLevelSpecial = new List<IPoint3D>();
			List<IFemElement2D> fem = new List<IFemElement2D>();
			double temp = 0d;
			double tempInterior = 0d;

			foreach (Wall2D wall in drModel.Model.Walls.OfType<Wall2D>())
			{
				MeshInput2D meshInput;
				if (MemberPartResults.TryGetValue(wall, out meshInput))
				{
					// Except drops points already collected from earlier walls, and repeats within
					// one wall, so mesh nodes shared by walls reach the mapper once.
					nodesLevelSpecial.AddRange(meshInput.Points.Except(nodesLevelSpecial));
					fem.AddRange(meshInput.Elements);
				}
			}

			// Shared by every BuildSegmentWithElements call in this run; keys are compared through
			// IntDoubleTupleComparer.
			IDictionary<Tuple<int, double>, PhysicalType1DGeneral> ccs = new Dictionary<Tuple<int, double>, PhysicalType1DGeneral>(new IntDoubleTupleComparer());

			// This single mapper distributes every contact load below, and Finish is called on it
			// once after the loop.
			FreeLoadMapper resultsInRbe = new FreeLoadMapper(nodesLevelSpecial, fem, 2);

			// The outline and openings of the merged wall region are the boundaries searched for
			// the node's segments.
			IRegion2D regions = Geom.Union(drModel.Model.Walls.OfType<Wall2D>().Select(w => w.Region), true, null, null);

			foreach (KeyValuePair<Point2D, AnalysisModel.Node> pointNode in NodesByPoint)
			{
				AnalysisModel.Node node = pointNode.Value;

				if (node.Id == -1)
				{
					node.Id = ++nodeCounter;
				}
				if (!analysisModel.Points.Contains(node))
				{
					analysisModel.Points.Add(node);
				}

				// Both indexers throw if the point has no entry, so these maps must cover every
				// key of NodesByPoint.
				IList<MemberPart2D> coincidingMembers = memberPartsByPoint[pointNode.Key];
				// Half the contact length, used as the walk distance on each side of the node and
				// as the polygon size in the fallback.
				double ccHeightHalf = loadLengthsByPoint[pointNode.Key];
				bool nodeCreated = false;

				IDictionary<MemberPart2D, IList<ISegment2D>> segmentsUsed;
				if (segmentsByPointAndMemberPart.TryGetValue(pointNode.Key, out segmentsUsed))
				{
					if (segmentsUsed.Count > 0)
					{
						IPolyLine2D resultPolylineinRegion = null;
						int resultPointInRegion = -1;

						List<ISegment2D> segmentsUsedAtGivenNode = segmentsUsed.SelectMany(s => s.Value).ToList();

						// A region segment matches when IsNear, given its start point, finds a
						// used segment's end point within 1e-6; the first match fixes the polyline
						// and the segment index.
						IPolyLine2D polyline = regions.Outline;
						// Segments expose only end points, so the start of the current segment is
						// tracked by hand.
						Point pointInRegion = polyline.StartPoint;
						for (int i = 0; i < polyline.Segments.Count; ++i)
						{
							ISegment2D segmentInRegion = polyline.Segments[i];
							ISegment2D segmentWithClosestPoint = null;
							foreach (ISegment2D segmentUsed in segmentsUsedAtGivenNode)
							{
								Point segmentPointInRegion = segmentUsed.EndPoint;
								if (Geom.IsNear(segmentInRegion, ref pointInRegion, ref segmentPointInRegion, 1e-6, ref temp))
								{
									segmentWithClosestPoint = segmentUsed;
									break;
								}
							}
							if (segmentWithClosestPoint != null)
							{
								resultPolylineinRegion = polyline;
								resultPointInRegion = i;
								break;
							}
							pointInRegion = segmentInRegion.EndPoint;
						}

						// Openings are searched only while no match exists; after a match the
						// remaining openings are skipped.
						foreach (IPolyLine2D polylineRegionInHolesInterior in regions.Openings)
						{
							if (resultPointInRegion == -1)
							{
								polyline = polylineRegionInHolesInterior;
								pointInRegion = polyline.StartPoint;
								for (int i = 0; i < polyline.Segments.Count; ++i)
								{
									ISegment2D segmentInRegion = polyline.Segments[i];
									ISegment2D segmentWithClosestPoint = null;
									foreach (ISegment2D segmentUsed in segmentsUsedAtGivenNode)
									{
										Point segmentPointInRegion = segmentUsed.EndPoint;
										if (Geom.IsNear(segmentInRegion, ref pointInRegion, ref segmentPointInRegion, 1e-6, ref tempInterior))
										{
											segmentWithClosestPoint = segmentUsed;
											break;
										}
									}
									if (segmentWithClosestPoint != null)
									{
										resultPolylineinRegion = polyline;
										resultPointInRegion = i;
										break;
									}
									pointInRegion = segmentInRegion.EndPoint;
								}
							}
						}

						//if we find the node on the original shape, we procced by adding rigid elements.
						if (resultPointInRegion > -1)
						{
							// Line-load intensity over a total length of 2*ccHeightHalf, so the
							// applied load totals 1; for example, a half length of 0.3 gives
							// 1/0.6.
							double len = 1 / (ccHeightHalf * 2);
							ISegment2D segmentFnd = resultPolylineinRegion.Segments[resultPointInRegion];
							// The start of segment i is the end of segment i-1, or the polyline
							// start for the first segment.
							Point pointFnd = resultPointInRegion == 0 ? resultPolylineinRegion.StartPoint : resultPolylineinRegion.Segments[resultPointInRegion - 1].EndPoint;
							Vector vecFnd = segmentFnd.GetTangentOnSegment(ref pointFnd, 0d);
							List<Point> cc = new List<Point>();
							cc.Add(pointNode.Key.ToPoint());
							Vector vec = Point.Subtract(pointNode.Key.ToPoint(), pointFnd);
							// Fraction of the found segment lying between its start and the node;
							// for example, a node 0.5 along a segment of length 2 gives 0.25.
							double distRatio = vec.Length / segmentFnd.GetLength(ref pointFnd);
							double ccLen = 0;
							ISegment2D segment = segmentFnd;
							Point pointTemp = pointFnd;
							int segmentIndexTemp = resultPointInRegion;
							// Forward walk, continuing that example with a half length of 0.3: the
							// remainder 2*0.75 = 1.5 reaches 0.3, so the end lies at parameter
							// 0.25 + 0.3/2 = 0.4, which is 0.3 past the node.
							while (Geom.IsLessThan(ccLen, ccHeightHalf, 1E-10))
							{
								// The walk stops at a corner, because the contact zone only
								// follows the direction of the found segment.
								if (!Geom.IsZero(Vector.AngleBetween(segment.GetTangentOnSegment(ref pointTemp, 0d), vecFnd), Tolerance))
								{
									break;
								}

								double fndLengthTemp = segment.GetLength(ref pointTemp);
								double ccLenTemp = ccLen + fndLengthTemp * (1 - distRatio);

								if (Geom.IsGreaterThanOrEqual(ccLenTemp, ccHeightHalf, 1e-10))
								{
									Point pt = segment.GetPointOnSegment(ref pointTemp, distRatio + (ccHeightHalf - ccLen) / fndLengthTemp);
									cc.Add(pt);
									break;
								}

								// prirazeni bodu a nastaveni dalsiho segmentu a bodu
								cc.Add(segment.EndPoint);
								ccLen = ccLenTemp;
								// The boundary is closed, so stepping past the last segment wraps
								// to the first one.
								if (segmentIndexTemp < resultPolylineinRegion.Segments.Count - 1)
								{
									segmentIndexTemp++;
									pointTemp = segment.EndPoint;
								}
								else
								{
									segmentIndexTemp = 0;
									pointTemp = resultPolylineinRegion.StartPoint;
								}
								segment = resultPolylineinRegion.Segments[segmentIndexTemp];
								distRatio = 0;
							}

							// Resets the walk state so the backward walk starts from the node
							// again.
							vec = Point.Subtract(pointNode.Key.ToPoint(), pointFnd);
							distRatio = vec.Length / segmentFnd.GetLength(ref pointFnd);
							ccLen = 0;
							segment = segmentFnd;
							pointTemp = pointFnd;
							segmentIndexTemp = resultPointInRegion;
							while (Geom.IsLessThan(ccLen, ccHeightHalf, 1E-10))
							{
								if (!Geom.IsZero(Vector.AngleBetween(segment.GetTangentOnSegment(ref pointTemp, 0d), vecFnd), Tolerance))
								{
									break;
								}

								double fndLengthTemp = segment.GetLength(ref pointTemp);
								double ccLenTemp = ccLen + fndLengthTemp * distRatio;

								if (Geom.IsGreaterThanOrEqual(ccLenTemp, ccHeightHalf, 1e-10))
								{
									// Continuing the example: 2*0.25 = 0.5 reaches 0.3, so the end
									// lies at parameter 0.25 - 0.15 = 0.1; cc then spans 0.2 to
									// 0.8, a length of 0.6.
									Point pt = segment.GetPointOnSegment(ref pointTemp, distRatio - (ccHeightHalf - ccLen) / fndLengthTemp);
									cc.Insert(0, pt);
									break;
								}

								// prirazeni bodu a nastaveni dalsiho segmentu a bodu
								cc.Insert(0, pointTemp);
								ccLen = ccLenTemp;
								if (segmentIndexTemp > 0)
								{
									segmentIndexTemp--;
									pointTemp = segmentIndexTemp == 0 ? resultPolylineinRegion.StartPoint : resultPolylineinRegion.Segments[segmentIndexTemp - 1].EndPoint;
								}
								else
								{
									segmentIndexTemp = resultPolylineinRegion.Segments.Count - 1;
									pointTemp = segmentIndexTemp == 0 ? resultPolylineinRegion.StartPoint : resultPolylineinRegion.Segments[segmentIndexTemp - 1].EndPoint;
								}
								segment = resultPolylineinRegion.Segments[segmentIndexTemp];
								// Earlier segments are entered from their end, so the whole
								// segment length is available.
								distRatio = 1;
							}

							// If ccHeightHalf is not positive, neither walk runs, cc holds only
							// the node, and the circular fallback below is used instead.
							if (cc.Count > 1)
							{
								IList<FreeLoadMapper.EdgeLoad> forcePerPart = new List<FreeLoadMapper.EdgeLoad>();
								CI.Geometry3D.Point3D previous = new CI.Geometry3D.Point3D(cc[0].X, cc[0].Y, 0.0);
								foreach (Point p in cc.Skip(1))
								{
									CI.Geometry3D.Point3D current = new CI.Geometry3D.Point3D(p.X, p.Y, 0.0);
									forcePerPart.Add(new FreeLoadMapper.EdgeLoad(previous, current, len, len));
									previous = current;
								}
								IList<ForceInNode> nodeForces = resultsInRbe.ComputeForces(forcePerPart, 2, 1e-05);
								// Dividing each force by this sum makes the slave weights sum to 1
								// when all forces are kept.
								double perimeter = nodeForces.Sum(f => f.Value);

								IRbe3Advanced newrbe = new Rbe3Advanced();
								newrbe.MasterNodeId = node.Id;
								newrbe.Dofs = ResourceString12298;
								newrbe.Property = cBushPropertySetter.CreateProperty();
								cBushPropertySetter.SetProperty(newrbe as AnalysisElemBase, newrbe.Id);

								foreach (ForceInNode force in nodeForces)
								{
									// Nodes whose force is negligible are not tied to the master
									// node.
									if (force.IsNonZero(1E-5))
									{
										newrbe.AddSlaveNode(force.NodeId, force.Value / perimeter, ResourceString12305);
									}
								}

								analysisModel.Elements.Add(newrbe);
								nodeCreated = true;
							}
						}
					}
				}

				// Used when the node touches no boundary or no contact edge could be built.
				if (!nodeCreated)
				{
					double radius;
					IList<Point> triangulatedCirclePoints;
					IList<Triangle2D> triangles;
					// A 12-sided polygon around the point replaces the boundary stretch as the
					// loaded zone.
					TriangulateRegularPolygon(pointNode.Key.ToPoint(), ccHeightHalf, 12, out radius, out triangulatedCirclePoints, out triangles);
					Dictionary<Point, CI.Geometry3D.Point3D> triangulatedNodes = triangulatedCirclePoints.ToDictionary(x => x, y => new CI.Geometry3D.Point3D(y.X, y.Y, 0.0));
					IList<FreeLoadMapper.TriangleLoad> forcePerPart = new List<FreeLoadMapper.TriangleLoad>();
					foreach (Triangle2D triangle in triangles)
					{
						// Triangle vertex indices point into triangulatedCirclePoints, and the
						// dictionary turns those points into 3D mapper points.
						forcePerPart.Add(new FreeLoadMapper.TriangleLoad(triangulatedNodes[triangulatedCirclePoints[triangle.P1]], triangulatedNodes[triangulatedCirclePoints[triangle.P2]], triangulatedNodes[triangulatedCirclePoints[triangle.P3]], radius, radius, radius));
					}
					IList<ForceInNode> nodeForces = resultsInRbe.ComputeForces(forcePerPart, 2, 1e-05);
					double perimeter = nodeForces.Sum(f => f.Value);

					IRbe3Advanced newrbe = new Rbe3Advanced();
					newrbe.MasterNodeId = node.Id;
					newrbe.Dofs = ResourceString12298;
					newrbe.Property = cBushPropertySetter.CreateProperty();
					cBushPropertySetter.SetProperty(newrbe as AnalysisElemBase, newrbe.Id);

					foreach (ForceInNode force in nodeForces)
					{
						if (force.IsNonZero(1E-5))
						{
							// Unlike the boundary case, only positive forces become slave nodes
							// here.
							if (force.Value > 0d)
							{
								newrbe.AddSlaveNode(force.NodeId, force.Value / perimeter, ResourceString12305);
							}
						}
					}

					analysisModel.Elements.Add(newrbe);
				}

				if (wpps)
				{
					LoadedAreaInfo loadedArea;
					if (loadedAreasByPoint.TryGetValue(pointNode.Key, out loadedArea))
					{
						// segmentsUsed is null here when the point had no entry in
						// segmentsByPointAndMemberPart.
						if (segmentsUsed != null && segmentsUsed.Count > 0)
						{
							// Smallest spacing between consecutive mesh nodes on the used
							// segments, passed on as a size for the loaded-area elements.
							double minNodeDistance = double.MaxValue;
							// The material of the first member part stands for all of them.
							DRMaterial material = segmentsUsed.First().Key.Material;
							foreach (KeyValuePair<MemberPart2D, IList<ISegment2D>> memberSegments in segmentsUsed)
							{
								MeshInput2D memberMesh;
								if (MemberPartResults.TryGetValue(memberSegments.Key, out memberMesh))
								{
									foreach (ISegment2D memberSegment in memberSegments.Value)
									{
										IList<AnalysisModel.Node> segmentNodes = memberMesh.Mesh.GetNodesOnSegment(memberSegment);
										if (segmentNodes.Count > 0)
										{
											AnalysisModel.Node previousNode = segmentNodes[0];
											for (int k = 1; k < segmentNodes.Count; k++)
											{
												AnalysisModel.Node nextNode = segmentNodes[k];
												double distance = Geom.Distance(previousNode, nextNode);
												minNodeDistance = Math.Min(minNodeDistance, distance);
												previousNode = nextNode;
											}
										}
									}
								}
							}
							BuildSegmentWithElements(loadedArea, minNodeDistance, material, ccs, resultsInRbe);
						}
					}
				}

				if (drModel.Model.Supports.OfType<PointSupport2D>().Any(support => support.Point == pointNode.Key))
				{
					IEnumerable<PointSupport2D> supports = drModel.Model.Supports.OfType<PointSupport2D>().Where(support => support.Point == pointNode.Key);

					if (supports.Any())
					{
						IDictionary<SupportDirrection, bool> supportDOF = new Dictionary<SupportDirrection, bool>();
						supportDOF.Add(SupportDirrection.Dx, true);
						supportDOF.Add(SupportDirrection.Dy, true);
						supportDOF.Add(SupportDirrection.Rz, true);

						// Spring stiffness is the mean of E*thickness over the coinciding members,
						// scaled by 100, and is applied to Dx, Dy and Rz.
						double avgThickness = 0.0;
						foreach (MemberPart2D wallA in coincidingMembers)
						{
							avgThickness += wallA.Material.E * wallA.Thickness;
						}
						avgThickness /= coincidingMembers.Count;
						avgThickness *= 100;

						IDictionary<SupportDirrection, double> Kb_supp = new Dictionary<SupportDirrection, double>();
						Kb_supp.Add(SupportDirrection.Dx, avgThickness);
						Kb_supp.Add(SupportDirrection.Dy, avgThickness);
						Kb_supp.Add(SupportDirrection.Rz, avgThickness);

						// A coincident node is added so that springs can join it to the structural
						// node.
						AnalysisModel.Node suppNodeCreated = new AnalysisModel.Node(node.X, node.Y, node.Z);
						suppNodeCreated.Id = ++nodeCounter;
						analysisModel.Points.Add(suppNodeCreated);
						CreateSprings(supportDOF, node.Id, suppNodeCreated.Id, Kb_supp);

						foreach (PointSupport2D supp in supports)
						{
							// Each support at this point maps to the new node, replacing any
							// earlier list.
							supportNodes[supp] = new List<AnalysisModel.Node> { suppNodeCreated };
						}
					}
				}
			}

			// Runs after all loads have been passed to the mapper.
			resultsInRbe.Finish();

			// Resyncs the counter with the support nodes and any others added during the loop.
			nodeCounter = analysisModel.Points.Count > 0 ? analysisModel.Points.Max(point => point.Id) : 0;
		}
    }
}
