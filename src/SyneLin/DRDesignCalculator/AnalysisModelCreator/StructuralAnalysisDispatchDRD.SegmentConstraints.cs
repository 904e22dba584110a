/*
 * Builds one Rbe2 per segment connection line, tying it to the mesh of the member parts it
 * touches. For each segment that has member parts, it merges those parts' mesh points and
 * elements, discretizes the segment into points and applies a unit point load at each point
 * through a FreeLoadMapper; mesh nodes receiving a force above 1e-05 become the Rbe2's node list.
 * Node pairs whose loaded nodes all fall in that list join it, and MPCs plus either support pairs
 * or single-point constraints on them are removed. A new node numbered from nodeCounter is added
 * to the model, recorded per segment, and its id is set on the Rbe2.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// When omitNonparXDir is true, matched node pairs lose their entries in
		/// supportConstraintPairs; otherwise their single-point constraints are removed from the
		/// analysis model instead.
		/// </summary>
		private void BuildConstraints(bool omitNonparXDir)
		{
			// Filled by the lookup below; holds the inner map for the current segment's key and
			// receives the new node id at the end.
			IDictionary<int, int> edgeNodes = null;
			MeshInput2D meshInput = default(MeshInput2D);
			FreeLoadMapper loadMapper = null;
			CI.Geometry2D.PolyLine2DDiscretizator polyLine2DDiscretizator = InstanceHolder0163.Call();
			InstanceHolder0355.Invoke(polyLine2DDiscretizator, InstanceHolder0404.Invoke(this.modelSetup));
			DiscretizerFlagSetter.Invoke(polyLine2DDiscretizator, InstanceHolder0544.Invoke(this.modelSetup));
			SingletonHolder0422.Invoke(polyLine2DDiscretizator, InstanceHolder0544.Invoke(this.modelSetup) * 2);
			IDictionary<int, IDictionary<int, int>> edgeMapping = SingletonHolder84.Call();
			IEnumerator<SegmentLine2D> enumerator = InstanceHolder0256.Invoke(
				ConnectionLineEnumerable.Invoke(SingletonHolder135.Invoke(this.drModel)).OfType<SegmentLine2D>());

			try
			{
				while (enumerator.MoveNext())
				{
					SegmentLine2D segmentLine2D = enumerator.Current;
					SlotHolder134.Invoke(segmentLine2D, this.nonConformities);
					IDictionary<MemberPart2D, IList<ConnectionLineSegment>> memberPart2Ds = MemberPartsLookup.Invoke(segmentLine2D, SingletonHolder135.Invoke(this.drModel));
					// Segments with a null or empty part map get no node and no Rbe2.
					if (memberPart2Ds == null || SingletonHolder1104.Invoke(memberPart2Ds) <= 0)
					{
						continue;
					}

					// The inner map is created and stored on first use of a key, so later segments
					// with the same key share it.
					if (!Sentinel117.Invoke(edgeMapping, SingletonHolder1267.Invoke(StaticHolder27.Invoke(segmentLine2D)), ref edgeNodes))
					{
						edgeNodes = InstanceHolder03211.Call();
						SingletonHolder0352.Invoke(edgeMapping, SingletonHolder1267.Invoke(StaticHolder27.Invoke(segmentLine2D)), edgeNodes);
					}

					int item = 0;
					// Seed for folding in each part's bounding-box value; if no part has mesh
					// results, this seed is what reaches the discretizator.
					double single = double.MaxValue;
					List<CI.Geometry3D.IPoint3D> meshPoints = Holder46.Call();
					List<IFemElement2D> meshElements = FemElementListFactory.Call();
					using (IEnumerator<KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>>> parts = Holder80.Invoke(memberPart2Ds))
					{
						while (parts.MoveNext())
						{
							KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> memberPart2D = parts.Current;
							if (Sentinel127.Invoke(this.MemberPartResults, memberPart2D.Key, ref meshInput))
							{
								Tuple<double, double> boundingBox = StaticHolder79.Invoke(meshInput).LengthBoundingBox();
								single = SingletonHolder1072.Call(single, Sentinel21.Invoke(boundingBox));
								// Except against the points already gathered keeps a point shared
								// by two parts from being listed twice.
								InstanceHolder0589.Invoke(meshPoints, SingletonHolder0453.Invoke(meshInput).Except<CI.Geometry3D.IPoint3D>(meshPoints));
								InstanceHolder364.Invoke(meshElements, InstanceHolder1312.Invoke(meshInput));
							}
						}
					}

					// The length is set per segment, so each segment is split using its own parts'
					// mesh size.
					InstanceHolder0355.Invoke(polyLine2DDiscretizator, single);
					CI.Geometry2D.IPolygon2D polygon2D = InstanceHolder13713.Call();
					SelfInstanceHolder063.Invoke(polyLine2DDiscretizator, InstanceHolder0046.Invoke(segmentLine2D), ref polygon2D, null);
					// Without at least one point and one element no mapper is built and the
					// segment gets no node or Rbe2, though its edgeNodes map may already exist.
					if (SingletonHolder27.Invoke(meshPoints) >= 1 && ElementCountHolder.Invoke(meshElements) >= 1)
					{
						loadMapper = new FreeLoadMapper(meshPoints, meshElements, 2);
						HashSet<int> slaveIds = InstanceHolder0057.Call();
						using (IEnumerator<System.Windows.Point> points = InstanceHolder283.Invoke(polygon2D))
						{
							while (points.MoveNext())
							{
								CI.Geometry3D.IPoint3D ePS = BlankTicket.Call(SelfInstanceHolder016.Call(points.Current));
								// A unit load of 1 at each segment point; every node taking a
								// force above 1e-05 becomes a slave id.
								using (IEnumerator<ForceInNode> forces = InstanceHolder018.Invoke(loadMapper.ComputeForces(new FreeLoadMapper.PointLoad(ePS, 1d), 2, 1e-05)))
								{
									while (forces.MoveNext())
									{
										ForceInNode forceInNode = forces.Current;
										if (InstanceHolder0506.Invoke(forceInNode, 1e-05))
										{
											SelfInstanceHolder125.Invoke(slaveIds, InstanceHolder0936.Invoke(forceInNode));
										}
									}
								}
							}
						}

						using (IEnumerator<Tuple<Node, Node>> pairs = InstanceHolder0719.Invoke(this.nodePairs))
						{
							while (pairs.MoveNext())
							{
								NodePairConstraintFilter filter = new NodePairConstraintFilter();
								filter.nodePair = pairs.Current;
								IList<ForceInNode> pairForces = loadMapper.ComputeForces(new FreeLoadMapper.PointLoad(InstanceHolder0766.Invoke(filter.nodePair), 1d), 2, 1e-05);
								// Ends true only if the pair got at least one force and every
								// force above 1e-05 lands on a node already in slaveIds; an empty
								// force list leaves it false.
								bool flag = false;
								using (IEnumerator<ForceInNode> forces = InstanceHolder018.Invoke(pairForces))
								{
									while (forces.MoveNext())
									{
										ForceInNode forceInNode1 = forces.Current;
										flag = true;
										if (InstanceHolder0506.Invoke(forceInNode1, 1e-05) && !Sentinel02.Invoke(slaveIds, InstanceHolder0936.Invoke(forceInNode1)))
										{
											flag = false;
											break;
										}
									}
								}

								if (flag)
								{
									// Both nodes of the pair join the slave set, so the Rbe2 also
									// ties them.
									SelfInstanceHolder125.Invoke(slaveIds, InstanceHolder0277.Invoke(InstanceHolder08010.Invoke(filter.nodePair)));
									SelfInstanceHolder125.Invoke(slaveIds, InstanceHolder0277.Invoke(InstanceHolder0766.Invoke(filter.nodePair)));
									// ToList takes a snapshot so removing MPCs does not change the
									// sequence being enumerated.
									foreach (IMpc mpc in InstanceHolder0048.Invoke(this.analysisModel).Where(filter.MatchesMpcNodeFirst).ToList())
									{
										MpcRemover.Invoke(InstanceHolder0048.Invoke(this.analysisModel), mpc);
									}
									foreach (IMpc mpc1 in InstanceHolder0048.Invoke(this.analysisModel).Where(filter.MatchesMpcNodeSecond).ToList())
									{
										MpcRemover.Invoke(InstanceHolder0048.Invoke(this.analysisModel), mpc1);
									}
									if (omitNonparXDir)
									{
										foreach (Tuple<SyneLin.DRDesign.Support, SinglePointConstraint> tuple in this.supportConstraintPairs.Where(filter.MatchesSupportConstraintFirst).ToList())
										{
											SelfInstanceHolder078.Invoke(this.supportConstraintPairs, tuple);
										}
										foreach (Tuple<SyneLin.DRDesign.Support, SinglePointConstraint> item1 in this.supportConstraintPairs.Where(filter.MatchesSupportConstraintSecond).ToList())
										{
											SelfInstanceHolder078.Invoke(this.supportConstraintPairs, item1);
										}
										// Skips removal of the model's single-point constraints
										// for this pair when support pairs were removed instead.
										continue;
									}
									foreach (ISinglePointConstraint singlePointConstraint in SinglePointConstraintsAccessor.Invoke(this.analysisModel).Where(filter.MatchesSinglePointConstraintFirst).ToList())
									{
										ConstraintRemover.Invoke(SinglePointConstraintsAccessor.Invoke(this.analysisModel), singlePointConstraint);
									}
									foreach (ISinglePointConstraint singlePointConstraint1 in SinglePointConstraintsAccessor.Invoke(this.analysisModel).Where(filter.MatchesSinglePointConstraintSecond).ToList())
									{
										ConstraintRemover.Invoke(SinglePointConstraintsAccessor.Invoke(this.analysisModel), singlePointConstraint1);
									}
								}
							}
						}

						SingletonHolder0664.Invoke(loadMapper);
						// The point is read twice because each getter takes it by ref.
						System.Windows.Point linePoint = Holder09.Invoke(StaticHolder27.Invoke(segmentLine2D));
						double xY = InstanceHolder03611.Call(ref linePoint);
						linePoint = Holder09.Invoke(StaticHolder27.Invoke(segmentLine2D));
						Node node = InstanceHolder1416.Call(xY, SelfInstanceHolder088.Call(ref linePoint), 0d);
						// nodeCounter is advanced before use, so ids continue after the last
						// assigned one, e.g. 40 gives node 41.
						int nodeId = this.nodeCounter + 1;
						this.nodeCounter = nodeId;
						SentinelHolderThree.Invoke(node, nodeId);
						InstanceHolder0788.Invoke(InstanceHolder0084.Invoke(this.analysisModel), node);
						InstanceHolder273.Invoke(this.segmentNodes, segmentLine2D, node);
						item = InstanceHolder0277.Invoke(node);
						// Records the new node id under this segment in the map shared by its key.
						SingletonHolder134.Invoke(edgeNodes, SingletonHolder1267.Invoke(segmentLine2D), item);
						Rbe2 rbe2 = SingletonHolder74.Call();
						InstanceHolder1049.Invoke(rbe2, item);
						// Slave ids come from the set, so each node appears once however many
						// loads reached it.
						Holder92.Invoke(rbe2, slaveIds.ToList<int>());
						Rbe2DofSetter.Invoke(rbe2, ResourceStringTable.ReadString(12298));
						InstanceHolder0014.Invoke(rbe2, this.cBushPropertySetter.CreateCBushProperty());
						this.cBushPropertySetter.TryAssignProperty(rbe2, SingletonHolder63.Invoke(rbe2));
						InstanceHolder05710.Invoke(InstanceHolder1069.Invoke(this.analysisModel), rbe2);
					}
				}
			}
			finally
			{
				// Disposal runs even when a step above throws.
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}
	}
}
