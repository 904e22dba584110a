/*
 * Builds a one-dimensional finite-element model of tendons and ties it to the wall meshes already
 * held in MemberPartResults. CreateTendonModel first merges the mesh nodes and elements of each
 * Wall2D found in MemberPartResults into shared lists and a FreeLoadMapper. Then, for each tendon,
 * it orders the tendon's segments into a polyline and discretizes that polyline into points. It
 * assigns a force to every point, creates a node (and a bond node when requested) per point, and
 * links consecutive points with 1D elements. Post-tensioned tendons also get Rbe3 anchors at both
 * ends. Per-tendon results go into elementMaps and the analysis model, and prestress is passed on
 * either as a strain map or as initial-strain nodes in stateCase. The counters nodeCounter,
 * beamPropertyIds and cBushPropertySetter keep running across tendons, so ids stay unique for the
 * whole call.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// When tendons is null, the tendons are read from drModel. The method returns without
		/// change when there are no tendons, or when no wall mesh yields both nodes and elements. A
		/// tendon is skipped (continue) when its material, or the replacement material it needs,
		/// has no entry in isoMaterials. createBond adds a second node per point and a wall element
		/// per span. useLoadedAreas selects the anchor-building path. prestressAsMap and stateCase
		/// decide how prestress is exported, and applyLosses scales the sampled forces.
		/// </summary>
		private void CreateTendonModel(IDRCalcCase2D drdComponent, IList<ITendon2D> tendons, bool createBond, bool useLoadedAreas, AnalysisModel.SolverLoadCase stateCase, bool prestressAsMap, TendonElementMaps elementMaps, bool applyLosses)
		{
			// These locals are declared once, outside every loop, and passed by ref as out-style
			// targets of lookups. bounds in particular keeps its last value from one segment to
			// the next unless it is overwritten.
			MeshInput2D meshInput = default(MeshInput2D);
			Point point = default(Point);
			MaterialDiagram materialDiagram = null;
			AnalysisModel.MaterialIso materialIso = null;
			AnalysisModel.PhysicalType1DGeneral physicalType = null;
			Tuple<double, double> bounds = null;
			MeshInput2D segmentMesh = default(MeshInput2D);
			List<int> indices = null;
			DRMaterial replacementMaterial = null;
			IList<int> segmentPointList = null;
			if (tendons == null)
			{
				tendons = Enumerable.ToList<ITendon2D>(DefaultHolder144.Invoke(SingletonHolder135.Invoke(drModel)));
			}
			if (Holder48.Invoke(tendons) == 0)
			{
				return;
			}
			// connections collects, per 1D element id, the owning member part, the prestress
			// diagram and the tendon, for all tendons in this call.
			IDictionary<int, Tuple<MemberPart2D, IMaterialDiagramPrestressSteel, ITendon2D>> connections = ConnectionMapFactory.Call();
			PolyLine2DDiscretizator discretizator = InstanceHolder0163.Call();
			InstanceHolder0355.Invoke(discretizator, InstanceHolder0404.Invoke(modelSetup));
			DiscretizerFlagSetter.Invoke(discretizator, 1);
			SingletonHolder0422.Invoke(discretizator, 1);
			// Physical types are shared by key (material id, tendon value), so two tendons with
			// the same material and the same value reuse one physical type and one beam property
			// id.
			IDictionary<Tuple<int, double>, AnalysisModel.PhysicalType1DGeneral> physicalTypes = SingletonHolder0437.Call(new IntDoubleTupleComparer());
			// Caches the bounds computed from each member part's mesh, so a member part crossed by
			// several segments is measured only once.
			IDictionary<MemberPart2D, Tuple<double, double>> memberBounds = InstanceHolder0309.Call();
			IList<IPoint3D> wallNodes = null;
			IList<AnalysisModel.IFemElement2D> wallElements = null;
			IList<IRegion2D> regions = StillBadge.Call();
			// Only Wall2D parts take part. Each wall contributes its mesh nodes, its mesh elements
			// and a region.
			foreach (Wall2D wall in Enumerable.OfType<Wall2D>(SingletonHolder1172.Invoke(SingletonHolder135.Invoke(drModel))))
			{
				if (!Sentinel127.Invoke(MemberPartResults, wall, ref meshInput))
				{
					continue;
				}
				if (wallNodes == null)
				{
					wallNodes = SingletonHolder0453.Invoke(meshInput);
				}
				else
				{
					// Concat with Except appends only the nodes not already gathered and keeps the
					// earlier order. The same is done for elements below.
					wallNodes = wallNodes.Concat(SingletonHolder0453.Invoke(meshInput).Except(wallNodes)).ToList();
				}
				if (wallElements == null)
				{
					wallElements = InstanceHolder1312.Invoke(meshInput);
				}
				else
				{
					wallElements = wallElements.Concat(InstanceHolder1312.Invoke(meshInput).Except(wallElements)).ToList();
				}
				StaticHolder120.Invoke(regions, SelfInstanceHolder027.Invoke(wall));
			}
			// Without wall nodes or elements there is nothing for the tendons to attach to, so no
			// tendon is built.
			if (wallNodes == null || BlankTag.Invoke(wallNodes) == 0 || wallElements == null || SlotHolder023.Invoke(wallElements) == 0)
			{
				return;
			}
			// DOCpCy is the fallback used when the model carries no Member2DAttribute.
			DirectionOfConcreting direction = DirectionOfConcreting.DOCpCy;
			Member2DAttribute attribute = ((ModelBase)SingletonHolder135.Invoke(drModel)).GetAttribute<Member2DAttribute>();
			if (attribute != null)
			{
				direction = InstanceHolder55.Invoke(attribute);
			}
			LaneBuilder laneBuilder = new LaneBuilder(direction, SingletonHolder135.Invoke(drModel), InstanceHolder0404.Invoke(modelSetup));
			TripleListFactory.Call();
			// loadMapper is built over the merged wall mesh. Anchor building and CreateForceMpcs
			// use it for every tendon, and it is finished once after the tendon loop.
			FreeLoadMapper loadMapper = new FreeLoadMapper(wallNodes, wallElements, 2);
			// These start at the opposite extremes so that the first element's value replaces both
			// of them.
			double maxCoordinate = double.MinValue;
			double minCoordinate = double.MaxValue;
			Sentinel050.Call();
			Dictionary<int, Point> idToPoint = InstanceHolder1122.Call();
			// The reverse map compares points through PointToleranceComparer(0.0001), while
			// idToPoint is keyed by node id.
			Dictionary<Point, int> pointToId = PointIdMapFactory.Call(new PointToleranceComparer(0.0001));
			// Records the planar position of each wall node once. When a node id is already
			// present, its first recorded point is kept.
			foreach (KeyValuePair<MemberPart2D, MeshInput2D> resultEntry in MemberPartResults)
			{
				KeyValuePair<MemberPart2D, MeshInput2D> result = resultEntry;
				if (!(InstanceHolder354.Call(ref result) is Wall2D))
				{
					continue;
				}
				foreach (AnalysisModel.Node node in Enumerable.OfType<AnalysisModel.Node>(SingletonHolder0453.Invoke(InstanceHolder0935.Call(ref result))))
				{
					if (!IdPointContains.Invoke(idToPoint, InstanceHolder0277.Invoke(node)))
					{
						SingletonHolder0033.Call(ref point, SingletonHolder0052.Invoke(node), SingletonHolder0415.Invoke(node));
						InstanceHolder0723.Invoke(idToPoint, InstanceHolder0277.Invoke(node), point);
						InstanceHolder1329.Invoke(pointToId, point, InstanceHolder0277.Invoke(node));
					}
				}
			}
			foreach (ITendon2D tendon in tendons)
			{
				TendonState tendonState = new TendonState();
				tendonState.Tendon = tendon;
				TendonGeometry geometry = new TendonGeometry();
				MemberPart2D firstMemberPart = null;
				MemberPart2D lastMemberPart = null;
				InstanceHolder0416.Invoke(tendonState.Tendon, nonConformities);
				PolyLine2D polyLine = InstanceHolder13.Call();
				Dictionary<ISegment2D, MemberPart2D> segmentOwners = InstanceHolder972.Call();
				double minMiddle = double.MaxValue;
				// The segment infos link parts of the tendon's geometry to the member parts they
				// run through.
				IList<SegmentInfo> segments = SlotHolder092.Invoke(tendonState.Tendon, SingletonHolder135.Invoke(drModel));
				foreach (SegmentInfo segment in segments)
				{
					MemberPart2D memberPart = InstanceHolder0943.Invoke(segment) as MemberPart2D;
					// On a cache miss the bounds come from the member part's mesh. A member part
					// that has no mesh result is ignored for minMiddle and for the first and last
					// detection.
					if (!TryGetMemberBounds.Invoke(memberBounds, memberPart, ref bounds))
					{
						if (!Sentinel127.Invoke(MemberPartResults, memberPart, ref segmentMesh))
						{
							continue;
						}
						bounds = StaticHolder79.Invoke(segmentMesh).GetBounds();
						SingletonHolder0865.Invoke(memberBounds, memberPart, bounds);
					}
					// middle is the mean of the two bound values. For example, bounds of 0.2 and
					// 0.6 give 0.4, and minMiddle keeps the smallest such value over all segments.
					double middle = (Sentinel21.Invoke(bounds) + SharedHolder065.Invoke(bounds)) / 2.0;
					minMiddle = SingletonHolder1072.Call(minMiddle, middle);
					// firstMemberPart is the member part of the first segment info whose compared
					// point matches the tendon geometry's start point within 0.0001.
					// lastMemberPart is set the same way against the end of the last segment.
					if (firstMemberPart == null && InstanceHolder06311.Call(InstanceHolder1302.Invoke(segment), SelfHolder042.Call(InstanceHolder128.Invoke(Holder49.Invoke(tendonState.Tendon))), 0.0001))
					{
						firstMemberPart = memberPart;
					}
					if (lastMemberPart == null && InstanceHolder06311.Call(InstanceHolder0282.Invoke(segment), SelfHolder042.Call(InstanceHolder0387.Invoke(Enumerable.Last<ISegment2D>(SlotHolder129.Invoke(Holder49.Invoke(tendonState.Tendon))))), 0.0001))
					{
						lastMemberPart = memberPart;
					}
				}
				PointListFactory.Call();
				InstanceHolder12210.Invoke(polyLine, InstanceHolder128.Invoke(Holder49.Invoke(tendonState.Tendon)));
				// geometry.SegmentIndices maps each segment of the tendon geometry to its
				// position, so segment infos can be grouped by segment index below.
				geometry.SegmentIndices = Enumerable.ToDictionary<ISegment2D, ISegment2D, int>(SlotHolder129.Invoke(Holder49.Invoke(tendonState.Tendon)), DelegateCache.PointSelectors.SelectSegment, tendonState.SegmentIndex);
				Dictionary<int, List<int>> segmentPointIndices = SingletonHolder1144.Call();
				double lengthFactor = InstanceHolder1273.Invoke(Holder49.Invoke(tendonState.Tendon));
				// The ordering comes from geometry.SegmentOrder. The dedup that follows keeps the
				// first of equal entries in this order.
				List<SegmentInfo> orderedSegments = segments.OrderBy<SegmentInfo, double>(geometry.SegmentOrder).ToList();
				// Removes later entries that refer to the same segment object and whose two
				// values, each scaled by lengthFactor, agree within 0.0001. j runs downward, so
				// removing an entry never shifts an index that still has to be visited. For
				// example, with entries A,B,A' where A' matches A, A' is dropped and A and B
				// remain.
				for (int i = 0; i < InstanceHolder12813.Invoke(orderedSegments); i++)
				{
					SegmentInfo current = InstanceHolder0592.Invoke(orderedSegments, i);
					for (int j = InstanceHolder12813.Invoke(orderedSegments) - 1; j > i; j--)
					{
						SegmentInfo other = InstanceHolder0592.Invoke(orderedSegments, j);
						if (ReferenceEquals(InstanceHolder04410.Invoke(current), InstanceHolder04410.Invoke(other))
							&& InstanceHolder0543.Call(InstanceHolder05110.Invoke(current) * lengthFactor, InstanceHolder05110.Invoke(other) * lengthFactor, 0.0001)
							&& InstanceHolder0543.Call(SingletonHolder78.Invoke(current) * lengthFactor, SingletonHolder78.Invoke(other) * lengthFactor, 0.0001))
						{
							InstanceHolder835.Invoke(orderedSegments, j);
						}
					}
				}
				foreach (SegmentInfo segment in orderedSegments)
				{
					MemberPart2D owner = InstanceHolder0943.Invoke(segment) as MemberPart2D;
					int segmentIndex = InstanceHolder0259.Invoke(geometry.SegmentIndices, InstanceHolder04410.Invoke(segment));
					// Each tendon segment index gets one list in segmentPointIndices. The list
					// records, for every piece appended to polyLine from that segment, a value
					// read from polyLine just before the append.
					if (!InstanceHolder0126.Invoke(segmentPointIndices, segmentIndex, ref indices))
					{
						indices = InstanceHolder13711.Call();
						InstanceHolder1067.Invoke(segmentPointIndices, segmentIndex, indices);
					}
					// A value of 1.0 (within 1E-09) means the whole segment is used, and
					// segmentOwners ensures it is appended only once. Any other value produces a
					// copy of the segment, adjusted from the segment info and appended as its own
					// piece with the same owner.
					if (InstanceHolder0543.Call(SingletonHolder78.Invoke(segment), 1.0, 1E-09))
					{
						if (!Holder55.Invoke(segmentOwners, InstanceHolder04410.Invoke(segment)))
						{
							InstanceHolder783.Invoke(indices, InstanceHolder0117.Invoke(InstanceHolder0833.Invoke(polyLine)));
							InstanceHolder12611.Invoke(InstanceHolder0833.Invoke(polyLine), InstanceHolder04410.Invoke(segment));
							SingletonHolder0967.Invoke(segmentOwners, InstanceHolder04410.Invoke(segment), owner);
						}
					}
					else
					{
						ISegment2D part = InstanceHolder0653.Invoke(InstanceHolder04410.Invoke(segment)) as ISegment2D;
						SelfHolder126.Invoke(part, SelfInstanceHolder016.Call(InstanceHolder0282.Invoke(segment)));
						InstanceHolder783.Invoke(indices, InstanceHolder0117.Invoke(InstanceHolder0833.Invoke(polyLine)));
						InstanceHolder12611.Invoke(InstanceHolder0833.Invoke(polyLine), part);
						SingletonHolder0967.Invoke(segmentOwners, part, owner);
					}
				}
				// The discretizer gets minMiddle before discretizing this tendon. minMiddle is
				// still double.MaxValue if no segment's member part had a mesh.
				InstanceHolder0355.Invoke(discretizator, minMiddle * 1.0);
				IMaterialDiagramPrestressSteel prestressDiagram = null;
				IMaterialDiagramPrestressSteel replacedDiagram = null;
				// The prestress diagram is optional and stays null when the material has none. The
				// iso material is required, and without it the tendon produces nothing.
				if (Holder27.Invoke(materialDiagrams, SingletonHolder0914.Invoke(tendonState.Tendon), ref materialDiagram))
				{
					prestressDiagram = materialDiagram as IMaterialDiagramPrestressSteel;
				}
				if (!InstanceHolder0585.Invoke(isoMaterials, SingletonHolder0914.Invoke(tendonState.Tendon), ref materialIso))
				{
					continue;
				}
				// A new physical type gets the next beam property id, the material id and the
				// tendon value. It is registered in the analysis model and cached under the same
				// key used for lookup.
				if (!Holder141.Invoke(physicalTypes, Tuple.Create<int, double>(InstanceHolder1174.Invoke(materialIso), Sentinel126.Invoke(tendonState.Tendon)), ref physicalType))
				{
					physicalType = QuietBeacon.Call();
					SingletonHolder1127.Invoke(physicalType, beamPropertyIds.NextId());
					InstanceHolder0468.Invoke(physicalType, InstanceHolder1174.Invoke(materialIso));
					ReinforcementMemberSetter.Invoke(physicalType, Sentinel126.Invoke(tendonState.Tendon));
					ReinforcementRegistrar.Invoke(SelfHolder004.Invoke(analysisModel), physicalType);
					beamPropertyIds.Register(physicalType, SingletonHolder0106.Invoke(physicalType));
					SingletonHolder1234.Invoke(physicalTypes, Tuple.Create<int, double>(InstanceHolder1174.Invoke(materialIso), Sentinel126.Invoke(tendonState.Tendon)), physicalType);
				}
				AnalysisModel.PhysicalType1DGeneral replacedPhysicalType = null;
				// The replacement type is resolved only when some segment passes SegmentFilter and
				// the tendon material has a replacement. A replacement without an iso material
				// skips the whole tendon, even though the main material was found.
				if (segments.Any(DelegateCache.PointSelectors.SegmentFilter))
				{
					if (SingletonHolder096.Invoke(materialReplacements, SingletonHolder0914.Invoke(tendonState.Tendon), ref replacementMaterial))
					{
						if (Holder27.Invoke(materialDiagrams, replacementMaterial, ref materialDiagram))
						{
							replacedDiagram = materialDiagram as IMaterialDiagramPrestressSteel;
						}
						if (!InstanceHolder0585.Invoke(isoMaterials, replacementMaterial, ref materialIso))
						{
							continue;
						}
						if (!Holder141.Invoke(physicalTypes, Tuple.Create<int, double>(InstanceHolder1174.Invoke(materialIso), Sentinel126.Invoke(tendonState.Tendon)), ref replacedPhysicalType))
						{
							replacedPhysicalType = QuietBeacon.Call();
							SingletonHolder1127.Invoke(replacedPhysicalType, beamPropertyIds.NextId());
							InstanceHolder0468.Invoke(replacedPhysicalType, InstanceHolder1174.Invoke(materialIso));
							ReinforcementMemberSetter.Invoke(replacedPhysicalType, Sentinel126.Invoke(tendonState.Tendon));
							ReinforcementRegistrar.Invoke(SelfHolder004.Invoke(analysisModel), replacedPhysicalType);
							beamPropertyIds.Register(replacedPhysicalType, SingletonHolder0106.Invoke(replacedPhysicalType));
							SingletonHolder1234.Invoke(physicalTypes, Tuple.Create<int, double>(InstanceHolder1174.Invoke(materialIso), Sentinel126.Invoke(tendonState.Tendon)), replacedPhysicalType);
						}
					}
				}
				List<Tuple<int, int, int>> ranges = DefaultHolder182.Call();
				List<Tuple<ReinforcementShapeData3D, double>> shapes = InstanceHolder0264.Call();
				Tendon3D tendon3D = (tendonState.Tendon as ModelBase).GetAttribute<Tendon3D>();
				// When the tendon carries a Tendon3D with shape data, each shape is paired with
				// 0.0. For each 3D segment of the first shape, a range tuple is built from
				// segmentPointIndices at index k.
				if ((tendon3D != null ? InstanceHolder335.Call(tendon3D) : null) != null)
				{
					foreach (ReinforcementShapeData3D shape in InstanceHolder335.Invoke(tendon3D))
					{
						SingletonHolder0364.Invoke(shapes, InstanceHolder752.Call(shape, 0.0));
					}
					for (int k = 0; k < Enumerable.Count<ISegment3D>(SingletonHolder0252.Invoke(OpenMarker.Invoke(ShapeSegmentsFirst.Invoke(InstanceHolder1192.Invoke(shapes, 0))))); k++)
					{
						List<int> pointIndices = InstanceHolder0818.Invoke(segmentPointIndices, k);
						InstanceHolder11912.Invoke(ranges, Tuple.Create<int, int, int>(k, ListLastIndex.Invoke(pointIndices, 0) - 1, Enumerable.Last<int>(pointIndices)));
					}
				}
				geometry.Points = InstanceHolder13713.Call();
				IList<int> pointSegments = InstanceHolder13711.Call();
				// Fills geometry.Points with the discretized polyline. pointSegments receives one
				// polyline segment index per point, in the same order.
				SelfInstanceHolder063.Invoke(discretizator, polyLine, ref geometry.Points, pointSegments);
				IDictionary<int, double> forces = IndexValueMapFactory.Call();
				IDictionary<int, double> distances = IndexValueMapFactory.Call();
				double distance = 0.0;
				PointSamplingState sampling = new PointSamplingState();
				sampling.Geometry = geometry;
				sampling.Index = 0;
				// Walks the points and matches each one against the tendon's sampled forces. At a
				// matched point it stores the force and the distance travelled since the previous
				// match, then resets that distance. At an unmatched point it adds the chord length
				// from the previous point and stores the running distance.
				while (sampling.Index < Sentinel48.Invoke(sampling.Geometry.Points))
				{
					SampleStep step = new SampleStep();
					step.State = sampling;
					step.Found = false;
					KeyValuePair<Point, double> sample = SelfHolder140.Invoke(tendonState.Tendon).FirstOrDefault(step.MatchesPoint);
					if (step.Found)
					{
						double force = SingletonHolder0114.Call(ref sample);
						if (applyLosses)
						{
							// Losses scale the force by 1 minus the tendon's loss value, clamped
							// at 0.0 through the same call that raises maxCoordinate. For example,
							// a loss of 0.15 keeps 85 percent, and a loss of 1.2 gives zero.
							force *= SingletonHolder0457.Call(0.0, 1.0 - InstanceHolder17.Invoke(tendonState.Tendon));
						}
						InstanceHolder1221.Invoke(forces, step.State.Index, force);
						InstanceHolder1221.Invoke(distances, step.State.Index, distance);
						distance = 0.0;
					}
					else
					{
						Vector offset = InstanceHolder1016.Call(SelfHolder021.Invoke(step.State.Geometry.Points, step.State.Index), SelfHolder021.Invoke(step.State.Geometry.Points, step.State.Index - 1));
						distance += InstanceHolder11114.Call(ref offset);
						InstanceHolder1221.Invoke(distances, step.State.Index, distance);
					}
					sampling.Index++;
				}
				int lastIndex = -1;
				double lastForce = 0.0;
				// forces is copied by ToDictionary before sorting because the loop writes into
				// forces, and changing a dictionary while it is being enumerated would throw. Gaps
				// between matched indices are filled linearly over distance: slope is the force
				// change divided by the gap's full distance, and each inner point uses its own
				// running distance. For example, with forces 100 at index 0 and 70 at index 3, and
				// distances 2, 5, 6 at indices 1, 2, 3, the slope is -5, giving 90 at index 1 and
				// 75 at index 2. If the first match is not at index 0, the gap before it is ramped
				// up from 0.0.
				foreach (KeyValuePair<int, double> forceEntry in Enumerable.OrderBy<KeyValuePair<int, double>, int>(Enumerable.ToDictionary<KeyValuePair<int, double>, int, double>(forces, DelegateCache.PointSelectors.SelectKey, DelegateCache.PointSelectors.SelectValue), DelegateCache.PointSelectors.OrderKey))
				{
					KeyValuePair<int, double> forcePair = forceEntry;
					int key = InstanceHolder0485.Call(ref forcePair);
					double value = PairValue.Call(ref forcePair);
					if (lastIndex + 1 < key)
					{
						distance = InstanceHolder0398.Invoke(distances, key);
						double slope = (value - lastForce) / distance;
						for (int k = lastIndex + 1; k < key; k++)
						{
							InstanceHolder1221.Invoke(forces, k, lastForce + slope * InstanceHolder0398.Invoke(distances, k));
						}
					}
					lastIndex = key;
					lastForce = value;
				}
				// When the polyline check holds, the first point is assigned to segment 0 whatever
				// the discretizer wrote there.
				if (SingletonHolder1255.Invoke(polyLine) && SharedHolder095.Invoke(pointSegments) > 0)
				{
					SharedHolder027.Invoke(pointSegments, 0, 0);
				}
				// Groups point indices by polyline segment. Each newly seen segment also receives
				// the point just before it, so neighbouring segments share their boundary point.
				// For example, pointSegments 0,0,1,1 gives segment 0 points {0,1} and segment 1
				// points {1,2,3}.
				IDictionary<ISegment2D, IList<int>> segmentPoints = QuietSlot.Call();
				for (int k = 0; k < SharedHolder095.Invoke(pointSegments); k++)
				{
					ISegment2D pointSegment = StaticHolder41.Invoke(InstanceHolder0833.Invoke(polyLine), ListItemAt.Invoke(pointSegments, k));
					if (!InstanceHolder89.Invoke(segmentPoints, pointSegment, ref segmentPointList))
					{
						segmentPointList = InstanceHolder13711.Call();
						SegmentOwnerSet.Invoke(segmentPoints, pointSegment, segmentPointList);
						if (k > 0)
						{
							InstanceHolder02011.Invoke(segmentPointList, k - 1);
						}
					}
					InstanceHolder02011.Invoke(segmentPointList, k);
				}
				IList<Tuple<AnalysisModel.Node, Vector3D>> nodeDirections = Sentinel094.Call();
				IList<AnalysisModel.IFemElement1D> tendonElements = StaticHolder36.Call();
				IDictionary<int, int> pointNodeIds = InstanceHolder03211.Call();
				List<AnalysisModel.INode> nodes = InstanceHolder0499.Call();
				List<AnalysisModel.IFemElement1D> elements1D = StaticHolder36.Call();
				List<AnalysisModel.IConcreteReinforcementBondElement> bondElements = SingletonHolder1077.Call();
				List<AnalysisModel.IFemElement2D> elements2D = FemElementListFactory.Call();
				List<AnalysisModel.IPBush> bushes = BushListFactory.Call();
				List<AnalysisModel.IRbe3> rbe3s = SelfHolder005.Call();
				geometry.FirstNode = null;
				geometry.LastNode = null;
				AnalysisModel.Node previousNode = null;
				AnalysisModel.Node previousSlaveNode = null;
				NodeWalkState walk = new NodeWalkState();
				walk.Index = 0;
				// Each discretized point gets a node with 0.0 as the third argument. When
				// createBond is set, a second node is made with Tolerance in that place. Elements
				// and pointNodeIds use the second node, while direction vectors and wall elements
				// use both nodes.
				while (walk.Index < Sentinel48.Invoke(geometry.Points))
				{
					Point samplePoint = SelfHolder021.Invoke(geometry.Points, walk.Index);
					AnalysisModel.Node node = InstanceHolder1416.Call(InstanceHolder03611.Call(ref samplePoint), SelfInstanceHolder088.Call(ref samplePoint), 0.0);
					InstanceHolder32.Invoke(node, ++nodeCounter);
					InstanceHolder0788.Invoke(InstanceHolder0084.Invoke(analysisModel), node);
					DefaultHolder25.Invoke(nodes, node);
					AnalysisModel.Node slaveNode = node;
					if (createBond)
					{
						slaveNode = InstanceHolder1416.Call(InstanceHolder03611.Call(ref samplePoint), SelfInstanceHolder088.Call(ref samplePoint), Tolerance);
						InstanceHolder32.Invoke(slaveNode, ++nodeCounter);
						InstanceHolder0788.Invoke(InstanceHolder0084.Invoke(analysisModel), slaveNode);
						DefaultHolder25.Invoke(nodes, slaveNode);
					}
					SingletonHolder134.Invoke(pointNodeIds, walk.Index, InstanceHolder0022.Invoke(slaveNode));
					// With a single point only FirstNode is set, because the last-index branch is
					// an else of the index-zero test.
					if (walk.Index == 0)
					{
						geometry.FirstNode = slaveNode;
					}
					else if (walk.Index == Sentinel48.Invoke(geometry.Points) - 1)
					{
						geometry.LastNode = slaveNode;
					}
					// From the second point onward, a 1D element joins the previous point's slave
					// node to this point's slave node. Its prestressing type is 1 for PreTendon2D
					// and 2 otherwise, and it takes the element id and the main physical type.
					if (walk.Index > 0)
					{
						ElementLinkState link = new ElementLinkState();
						AnalysisModel.FemElement1D element = SelfHolder073.Call((AnalysisModel.FemElement1DType)1);
						ElementFlagSetter.Invoke(element, cBushPropertySetter.NextId());
						InstanceHolder0667.Invoke(element, (AnalysisModel.PrestressingType)(tendonState.Tendon is PreTendon2D ? 1 : 2));
						StaticHolder134.Invoke(element, InstanceHolder0022.Invoke(previousSlaveNode));
						SelfHolder112.Invoke(element, InstanceHolder0022.Invoke(slaveNode));
						Sentinel8.Invoke(element, SingletonHolder0106.Invoke(physicalType));
						SlotHolder132.Invoke(element, SingletonHolder0514.Call(previousSlaveNode, slaveNode));
						Sentinel040.Invoke(InstanceHolder0604.Invoke(analysisModel), element);
						SingletonHolder0362.Invoke(elements1D, element);
						cBushPropertySetter.Register(element, SingletonHolder0188.Invoke(element));
						Sentinel040.Invoke(tendonElements, element);
						maxCoordinate = SingletonHolder0457.Call(maxCoordinate, SharedHolder033.Invoke(element));
						minCoordinate = SingletonHolder1072.Call(minCoordinate, SharedHolder033.Invoke(element));
						// The first element also records the direction for the previous (first)
						// node, so nodeDirections ends up with one entry per point that all share
						// their span's vector.
						Vector3D nodeDirection = InstanceHolder021.Call(node, previousNode);
						if (walk.Index == 1)
						{
							InstanceHolder0068.Invoke(nodeDirections, Tuple.Create<AnalysisModel.Node, Vector3D>(previousNode, nodeDirection));
						}
						InstanceHolder0068.Invoke(nodeDirections, Tuple.Create<AnalysisModel.Node, Vector3D>(node, nodeDirection));
						ISegment2D ownerSegment = null;
						link.SegmentIndex = -1;
						// The owning segment is the first segmentPoints entry that contains this
						// point index. Its position in polyLine and its owner in segmentOwners
						// identify the member part for this element.
						if (segmentPoints.Any(walk.HasIndex))
						{
							KeyValuePair<ISegment2D, IList<int>> ownerEntry = segmentPoints.First(walk.IncludesIndex);
							ownerSegment = SingletonHolder1044.Call(ref ownerEntry);
							link.SegmentIndex = ListIndexOf.Invoke(InstanceHolder0833.Invoke(polyLine), ownerSegment);
						}
						InstanceHolder10014.Call();
						link.MemberPart = null;
						if (ownerSegment != null && Holder55.Invoke(segmentOwners, ownerSegment))
						{
							link.MemberPart = SegmentOwnerGetter.Invoke(segmentOwners, ownerSegment);
						}
						// Css id 1 is the default. It becomes 0 only when the owning wall passes the
						// check below, with the replacement type and diagram when they were resolved.
						int memberPartCssId = 1;
						IMaterialDiagramPrestressSteel elementDiagram = prestressDiagram;
						if (link.MemberPart != null)
						{
							if (link.MemberPart is Wall2D && InstanceHolder485.Invoke(link.MemberPart as Wall2D))
							{
								if (replacedPhysicalType != null)
								{
									Sentinel8.Invoke(element, SingletonHolder0106.Invoke(replacedPhysicalType));
									elementDiagram = replacedDiagram;
								}
								memberPartCssId = 0;
							}
							DefaultHolder114.Invoke(link.MemberPart);
						}
						List<double> values = InstanceHolder0106.Call();
						// values is given at least one entry, 0.0, before being passed to
						// CreateTendonWallElement.
						if (InstanceHolder03010.Invoke(values) == 0)
						{
							InstanceHolder111.Invoke(values, 0.0);
						}
						if (createBond)
						{
							double edgeDistance = double.NaN;
							double edgeForce = 0.0;
							// For pre-tensioned tendons, the edge values come from the nearer end.
							// A point whose distance is below half of the last point's distance
							// uses the previous point's force and distance. Otherwise the distance
							// becomes the remainder: with a total of 10 and a point at 7, the
							// distance is 3. Other tendons pass NaN and 0.0.
							if (tendonState.Tendon is PreTendon2D)
							{
								edgeForce = InstanceHolder0398.Invoke(forces, walk.Index);
								edgeDistance = InstanceHolder0398.Invoke(distances, walk.Index);
								double totalDistance = InstanceHolder0398.Invoke(distances, Sentinel48.Invoke(geometry.Points) - 1);
								if (edgeDistance < totalDistance / 2.0)
								{
									edgeForce = InstanceHolder0398.Invoke(forces, walk.Index - 1);
									edgeDistance = InstanceHolder0398.Invoke(distances, walk.Index - 1);
								}
								else
								{
									edgeDistance = totalDistance - edgeDistance;
								}
							}
							AnalysisModel.FemElement2D wallElement = CreateTendonWallElement(previousNode, node, slaveNode, previousSlaveNode, laneBuilder, direction, link.MemberPart, segmentOwners, values, tendonState.Tendon, drdComponent, edgeDistance, edgeForce, createBond);
							Element2DListAdd.Invoke(elements2D, wallElement);
							// Maps the 1D element id to the wall element created for it, so each
							// bonded span can be traced to its coupling element.
							SingletonHolder134.Invoke(StaticHolder116.Invoke(analysisModel), SingletonHolder0188.Invoke(element), HolderPillar.Invoke(wallElement));
						}
						SingletonHolder134.Invoke(SelfHolder086.Invoke(analysisModel), SingletonHolder0188.Invoke(element), memberPartCssId);
						// Every element is registered with its css id and with its member part,
						// diagram and tendon. The diagram is the replaced one only when the wall
						// check switched the physical type.
						InstanceHolder0374.Invoke(connections, SingletonHolder0188.Invoke(element), Tuple.Create<MemberPart2D, IMaterialDiagramPrestressSteel, ITendon2D>(link.MemberPart, elementDiagram, tendonState.Tendon));
					}
					previousNode = node;
					previousSlaveNode = slaveNode;
					walk.Index++;
				}
				// Each per-tendon map is filled only when the tendon's key is still absent, so the
				// first tendon with a given key keeps its lists.
				if (!SingletonHolder0827.Invoke(Holder103.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					InstanceHolder0938.Invoke(Holder103.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), nodes);
				}
				if (!SlotHolder025.Invoke(InstanceHolder1288.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					Element1DMapAdd.Invoke(InstanceHolder1288.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), elements1D);
				}
				if (!InstanceHolder0195.Invoke(SingletonHolder0365.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					Holder23.Invoke(SingletonHolder0365.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), bondElements);
				}
				if (!Sentinel65.Invoke(SingletonHolder94.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					SingletonHolder0893.Invoke(SingletonHolder94.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), elements2D);
				}
				PostTendon2D postTendon = tendonState.Tendon as PostTendon2D;
				if (postTendon != null)
				{
					IList<AnalysisModel.Node> anchorNodes = null;
					// Loaded-area anchors are tried only when useLoadedAreas is set and the anchor
					// passes both checks. The member part of the segment that holds the start
					// point supplies the mesh for BuildSegmentWithElements. If that yields no
					// nodes, it falls back to BuildStraightNodes from FirstNode.
					if (useLoadedAreas && InstanceHolder245.Invoke(SingletonHolder0482.Invoke(postTendon)) && (object)InstanceHolder0534.Invoke(SingletonHolder0482.Invoke(postTendon)) != null)
					{
						ISegment2D startSegment = null;
						if (segmentPoints.Any(DelegateCache.PointSelectors.IsStartEntry))
						{
							KeyValuePair<ISegment2D, IList<int>> startEntry = segmentPoints.First(DelegateCache.PointSelectors.IsStartEntryMatch);
							startSegment = SingletonHolder1044.Call(ref startEntry);
						}
						MemberPart2D startMemberPart = null;
						if (startSegment != null && Holder55.Invoke(segmentOwners, startSegment))
						{
							startMemberPart = SegmentOwnerGetter.Invoke(segmentOwners, startSegment);
						}
						LoadedAreaInfo startArea = new LoadedAreaInfo();
						InstanceHolder10711.Invoke(startArea, InstanceHolder0534.Invoke(SingletonHolder0482.Invoke(postTendon)));
						IEnumerable<PartiallyLoadedArea3D> startAreas = (tendonState.Tendon as ModelBase).GetAttributesOfType<PartiallyLoadedArea3D>();
						InstanceHolder464.Invoke(startArea, startAreas.FirstOrDefault());
						anchorNodes = BuildSegmentWithElements(startArea, InstanceHolder536.Invoke(SingletonHolder0482.Invoke(postTendon)), InstanceHolder0757.Invoke(startMemberPart), physicalTypes, loadMapper);
						if (Holder89.Invoke(anchorNodes) == 0)
						{
							anchorNodes = BuildStraightNodes(geometry.FirstNode, InstanceHolder0846.Invoke(SingletonHolder0482.Invoke(postTendon)), InstanceHolder536.Invoke(SingletonHolder0482.Invoke(postTendon)), loadMapper);
						}
					}
					else
					{
						anchorNodes = BuildStraightNodes(geometry.FirstNode, InstanceHolder0846.Invoke(SingletonHolder0482.Invoke(postTendon)), InstanceHolder536.Invoke(SingletonHolder0482.Invoke(postTendon)), loadMapper);
					}
					if (!createBond)
					{
						// Without bond nodes, the first node's direction entry is removed, so
						// CreateForceMpcs does not receive that node.
						InstanceHolder545.Invoke(nodeDirections, nodeDirections.FirstOrDefault(geometry.IsFirstNodeEntry));
					}
					if (anchorNodes != null && Holder89.Invoke(anchorNodes) > 0)
					{
						AnalysisModel.Rbe3 startRbe3 = InstanceHolder1434.Call();
						InstanceHolder993.Invoke(startRbe3, InstanceHolder0277.Invoke(geometry.FirstNode));
						// The Rbe3 ties the anchor nodes to FirstNode with trapezoidal weights:
						// 1/(n-1) inside and half that at both ends, summing to 1. For example, 5
						// nodes give 0.125, 0.25, 0.25, 0.25, 0.125.
						double weight = 1.0 / (Holder89.Invoke(anchorNodes) - 1);
						for (int k = 0; k < Holder89.Invoke(anchorNodes); k++)
						{
							int slaveId = InstanceHolder0277.Invoke(InstanceHolder673.Invoke(anchorNodes, k));
							double slaveWeight = (k != 0 && k != Holder89.Invoke(anchorNodes) - 1) ? weight : (weight / 2.0);
							Holder113.Invoke(startRbe3, slaveId, slaveWeight);
						}
						// The Rbe3 takes its name from the resource table and its id from
						// cBushPropertySetter. It is added both to the analysis model and to this
						// tendon's rbe3s list.
						SingletonHolder0255.Invoke(startRbe3, ResourceStringTable.ReadString(12298));
						InstanceHolder02510.Invoke(startRbe3, cBushPropertySetter.NextId());
						cBushPropertySetter.Register(startRbe3, InstanceHolder09410.Invoke(startRbe3));
						InstanceHolder1032.Invoke(Sentinel542.Invoke(analysisModel), startRbe3);
						Rbe3ListAdd.Invoke(rbe3s, startRbe3);
					}
					// Cleared so that the end anchor cannot reuse the start anchor's nodes.
					anchorNodes = null;
					if (useLoadedAreas && InstanceHolder245.Invoke(Sentinel96.Invoke(postTendon)) && (object)InstanceHolder0534.Invoke(Sentinel96.Invoke(postTendon)) != null)
					{
						ISegment2D endSegment = null;
						if (segmentPoints.Any(DelegateCache.PointSelectors.IsEndEntry))
						{
							KeyValuePair<ISegment2D, IList<int>> endEntry = segmentPoints.First(DelegateCache.PointSelectors.IsEndEntryMatch);
							endSegment = SingletonHolder1044.Call(ref endEntry);
						}
						MemberPart2D endMemberPart = null;
						if (endSegment != null && Holder55.Invoke(segmentOwners, endSegment))
						{
							endMemberPart = SegmentOwnerGetter.Invoke(segmentOwners, endSegment);
						}
						LoadedAreaInfo endArea = new LoadedAreaInfo();
						InstanceHolder10711.Invoke(endArea, InstanceHolder0534.Invoke(Sentinel96.Invoke(postTendon)));
						IEnumerable<PartiallyLoadedArea3D> endAreas = (tendonState.Tendon as ModelBase).GetAttributesOfType<PartiallyLoadedArea3D>();
						// The end anchor mirrors the start one. It takes the last
						// PartiallyLoadedArea3D attribute where the start takes the first, and
						// falls back to LastNode.
						InstanceHolder464.Invoke(endArea, endAreas.LastOrDefault());
						anchorNodes = BuildSegmentWithElements(endArea, InstanceHolder536.Invoke(Sentinel96.Invoke(postTendon)), InstanceHolder0757.Invoke(endMemberPart), physicalTypes, loadMapper);
						if (Holder89.Invoke(anchorNodes) == 0)
						{
							anchorNodes = BuildStraightNodes(geometry.LastNode, InstanceHolder0846.Invoke(Sentinel96.Invoke(postTendon)), InstanceHolder536.Invoke(Sentinel96.Invoke(postTendon)), loadMapper);
						}
					}
					else
					{
						anchorNodes = BuildStraightNodes(geometry.LastNode, InstanceHolder0846.Invoke(Sentinel96.Invoke(postTendon)), InstanceHolder536.Invoke(Sentinel96.Invoke(postTendon)), loadMapper);
					}
					if (!createBond)
					{
						InstanceHolder545.Invoke(nodeDirections, nodeDirections.FirstOrDefault(geometry.IsLastNodeEntry));
					}
					if (anchorNodes != null && Holder89.Invoke(anchorNodes) > 0)
					{
						AnalysisModel.Rbe3 endRbe3 = InstanceHolder1434.Call();
						InstanceHolder993.Invoke(endRbe3, InstanceHolder0277.Invoke(geometry.LastNode));
						double weight = 1.0 / (Holder89.Invoke(anchorNodes) - 1);
						for (int k = 0; k < Holder89.Invoke(anchorNodes); k++)
						{
							int slaveId = InstanceHolder0277.Invoke(InstanceHolder673.Invoke(anchorNodes, k));
							double slaveWeight = (k != 0 && k != Holder89.Invoke(anchorNodes) - 1) ? weight : (weight / 2.0);
							Holder113.Invoke(endRbe3, slaveId, slaveWeight);
						}
						SingletonHolder0255.Invoke(endRbe3, ResourceStringTable.ReadString(12298));
						InstanceHolder02510.Invoke(endRbe3, cBushPropertySetter.NextId());
						cBushPropertySetter.Register(endRbe3, InstanceHolder09410.Invoke(endRbe3));
						InstanceHolder1032.Invoke(Sentinel542.Invoke(analysisModel), endRbe3);
						Rbe3ListAdd.Invoke(rbe3s, endRbe3);
					}
					// rbe3s holds up to two Rbe3s, one per end, and is stored only for
					// post-tensioned tendons.
					if (!HolderGlacier.Invoke(SingletonHolder005.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
					{
						Rbe3MapAdd.Invoke(SingletonHolder005.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), rbe3s);
					}
				}
				if (!SlotHolder025.Invoke(HolderSparrow.Invoke(analysisModel), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					Element1DMapAdd.Invoke(HolderSparrow.Invoke(analysisModel), InstanceHolder0675.Invoke(tendonState.Tendon), tendonElements);
				}
				// MPCs are built from this tendon's node directions through the shared loadMapper,
				// and they are stored only when at least one exists.
				IList<AnalysisModel.IMpc> mpcs = CreateForceMpcs(loadMapper, nodeDirections);
				if (!InstanceHolder10512.Invoke(SingletonHolder1233.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)) && InstanceHolder0058.Invoke(mpcs) > 0)
				{
					SingletonHolder58.Invoke(SingletonHolder1233.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), mpcs);
				}
				if (!InstanceHolder0627.Invoke(SingletonHolder1282.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
				{
					SingletonHolder0637.Invoke(SingletonHolder1282.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), bushes);
				}
				// Converts each point's force into a strain keyed by the point's node id: sign
				// times force divided by a value from the tendon material. For example, a force of
				// 500 over 250 gives 2, or -2 for a PreTendon2D. This runs only when drdComponent
				// lists this tendon.
				if (prestressAsMap && Holder47.Invoke(drdComponent).FirstOrDefault(tendonState.MatchesTendon) != null)
				{
					double sign = tendonState.Tendon is PreTendon2D ? -1.0 : 1.0;
					Dictionary<int, double> strains = IndexValueMapFactory.Call();
					foreach (KeyValuePair<int, int> nodeEntry in pointNodeIds)
					{
						KeyValuePair<int, int> nodePair = nodeEntry;
						double value = InstanceHolder0398.Invoke(forces, SingletonHolder0594.Call(ref nodePair));
						InstanceHolder0346.Invoke(strains, InstanceHolder0033.Call(ref nodePair), sign * (value / InstanceHolder0747.Invoke(SingletonHolder0914.Invoke(tendonState.Tendon))));
					}
					if (!InstanceHolder11312.Invoke(SingletonHolder11.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon)))
					{
						Sentinel602.Invoke(SingletonHolder11.Invoke(elementMaps), InstanceHolder0675.Invoke(tendonState.Tendon), strains);
					}
				}
				// Otherwise the same strains, multiplied by the factor drdComponent lists for this
				// tendon, are added to stateCase as initial-strain nodes, one per point.
				if (!prestressAsMap && stateCase != null && SingletonHolder11.Invoke(elementMaps) != null)
				{
					Tuple<ITendon2D, double> tendonFactor = Holder47.Invoke(drdComponent).FirstOrDefault(tendonState.MatchesStateTendon);
					if (tendonFactor != null)
					{
						double sign = tendonState.Tendon is PreTendon2D ? -1.0 : 1.0;
						foreach (KeyValuePair<int, int> nodeEntry in pointNodeIds)
						{
							KeyValuePair<int, int> nodePair = nodeEntry;
							double value = InstanceHolder0398.Invoke(forces, SingletonHolder0594.Call(ref nodePair));
							AnalysisModel.InitialStrainNode strainNode = SingletonHolder34.Call();
							InstanceHolder452.Invoke(strainNode, CaseModelAccessor.Invoke(stateCase));
							SingletonHolder0543.Invoke(strainNode, InstanceHolder0033.Call(ref nodePair));
							DefaultHolder67.Invoke(strainNode, sign * (value / InstanceHolder0747.Invoke(SingletonHolder0914.Invoke(tendonState.Tendon))) * InstanceHolder1048.Invoke(tendonFactor));
							InstanceHolder1309.Invoke(InstanceHolder0736.Invoke(stateCase), strainNode);
						}
					}
				}
			}
			// loadMapper is finished only after every tendon has added its anchors and MPCs. The
			// analysis model is finalized last.
			SingletonHolder0664.Invoke(loadMapper);
			ModelFinalizer.Invoke(InstanceHolder09810.Invoke(analysisModel));
		}
	}
}
