/*
 * Writes a crack-check worksheet for a nonlinear 2D result, with one row per reinforcement element
 * position and zone sample, for every load case. For each case it collects the checked 1D, data
 * and 2D results, plus matching results from an earlier serviceability reference case. It then
 * indexes the wall mesh nodes and vertices by coordinate and builds boundary crack directions and
 * bond areas. Each reinforcement element's embedment zones set a search rectangle, and every 2D
 * element found there is evaluated through the crack check value. Rows from different cases are
 * interleaved so that each sample's cases sit next to each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using CI.ServiceTypes.Concrete;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Fills the sheet from the check value's evaluation; the context objects created below
		/// carry the state that their predicate methods read when passed to Where or
		/// FirstOrDefault.
		/// </summary>
		private void WriteCrackCheckSheet(string sheetName, IDRDResultNonLinear result, SheetAccessor sheet, IEnumerable<IReinforcement2D> reinforcements, CrackCheckValue1D checkValue)
		{
			// Only 2D design models are handled; for any other model the sheet is left unnamed and
			// empty.
			IDRModel2D model = result.Model as IDRModel2D;
			if (model == null)
			{
				return;
			}
			// The sheet is named before the checkValue test, so a null checkValue still leaves a
			// named sheet with no header.
			sheet.Name = string.IsNullOrEmpty(sheetName) ? ResourceStringTable.ReadString(9267) : sheetName;
			if (checkValue == null)
			{
				return;
			}
			// Resource ids for the 38 header captions, written in order to columns 1 to 38 of row
			// 1.
			int[] headerIds =
			{
				2754, 2745, 2564, 2449, 5836, 5851, 4577, 9278, 9283, 5192,
				9286, 5195, 9291, 9304, 9317, 9328, 9341, 9352, 9365, 9378,
				9387, 9398, 9407, 9424, 9453, 9466, 9479, 9490, 9503, 9514,
				9527, 9540, 9549, 9560, 9569, 9586, 5198, 9615
			};
			for (int column = 1; column <= headerIds.Length; column++)
			{
				sheet.Cells[1, column].Value = ResourceStringTable.ReadString(headerIds[column - 1]);
			}
			// Resource ids of the 30 evaluated value keys copied to columns 7 to 36; the array
			// order must match the header columns from 7 on.
			int[] valueKeyIds =
			{
				4656, 9753, 9758, 9769, 9774, 9653, 9787, 9796, 9710, 9805,
				9816, 9821, 9830, 9845, 9848, 9853, 9856, 9865, 9890, 9903,
				9723, 9916, 9931, 9940, 9953, 9972, 9979, 9988, 9995, 10008
			};
			int row = 1;
			// Cases are interleaved: case i starts at row firstRow + i + 1 and each written row
			// advances by caseCount, so with 3 cases case 0 writes rows 2, 5, 8 and case 1 writes
			// rows 3, 6, 9.
			int caseCount = result.CaseCount;
			List<float> caseWeights = result.CaseWeights.ToList();
			int firstRow = row;
			for (int caseIndex = 0; caseIndex < caseCount; caseIndex++)
			{
				LoadCaseContext context = new LoadCaseContext();
				double caseWeight = caseWeights[caseIndex];
				string caseName = GetSubCaseName(result.GetSubCaseType(caseIndex));
				row = firstRow + caseIndex + 1;
				// Active node ids are recomputed for each case and used by the scope predicates
				// and the bond-area calculation.
				context.activeNodeIds = new HashSet<int>(result.AnalysisModel.NodeStates.Where(DelegateCache.DelegateTargets.IsActiveNode).Select(DelegateCache.DelegateTargets.NodeStateKey));
				IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> results1D = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
				IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> previousResults1D = null;
				IDictionary<DataType, List<DataElement1D>> data1D = new Dictionary<DataType, List<DataElement1D>>();
				IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> results2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
				IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> previousResults2D = null;
				// The reference case is the lowest SLS characteristic case index, or failing that
				// the lowest quasi-permanent one, and is used only when it is not later than the
				// current case. Example: characteristic cases {2, 4} give reference 2 for case 3
				// (separate previous dictionaries), aliasing for case 2, and a fallback to the
				// quasi-permanent cases for case 1.
				int referenceCase = -1;
				IEnumerable<int> referenceCases = result.GetCaseIndices(SubCaseType.SlsCharacteristic);
				if (referenceCases.Any())
				{
					int firstReference = referenceCases.Min();
					if (firstReference <= caseIndex)
					{
						referenceCase = firstReference;
					}
					// Separate dictionaries for the reference results are allocated only when the
					// reference precedes this case; when it equals this case they are aliased
					// further down.
					if (firstReference < caseIndex)
					{
						previousResults1D = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
						previousResults2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
					}
				}
				// The quasi-permanent fallback also runs when characteristic cases exist but all
				// lie after the current case.
				if (referenceCase == -1)
				{
					referenceCases = result.GetCaseIndices(SubCaseType.SlsQuasiPermanent);
					if (referenceCases.Any())
					{
						int firstReference = referenceCases.Min();
						if (firstReference <= caseIndex)
						{
							referenceCase = firstReference;
						}
						if (firstReference < caseIndex)
						{
							previousResults1D = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
							previousResults2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
						}
					}
				}

				// The 1D force entries selected by the check value are grouped by result type,
				// each group keeping its key string and integer pairs.
				List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> resultTypes1D = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> group in checkValue.ForceInformation.Where(DelegateCache.DelegateTargets.IsCheckedResult1D).GroupBy(DelegateCache.DelegateTargets.ResultType1DOf))
				{
					IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> entry in group)
					{
						entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
					}
					resultTypes1D.Add(Tuple.Create(group.Key, entries));
				}

				List<Tuple<DataType, IList<Tuple<string, int>>>> dataTypes = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<DataType, KeyValuePair<string, Tuple<DataType, int>>> group in checkValue.DataInformation.Where(DelegateCache.DelegateTargets.IsCheckedData).GroupBy(DelegateCache.DelegateTargets.DataTypeOf))
				{
					IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<DataType, int>> entry in group)
					{
						entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
					}
					dataTypes.Add(Tuple.Create(group.Key, entries));
				}

				// The loops run over the same reinforcements in the same order for every result
				// type, so the lists for each type line up by index; the entry loop further down
				// relies on that.
				foreach (IReinforcement2D reinforcement in reinforcements)
				{
					foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> resultType1D in resultTypes1D)
					{
						// Null results for a reinforcement are skipped without adding anything,
						// which would put the per-type lists out of step if only some types return
						// null.
						IEnumerable<ResultElement1D> values = result.GetResultElement1D(resultType1D.Item1, reinforcement, caseIndex);
						IEnumerable<ResultElement1D> filtered = null;
						if (values != null)
						{
							filtered = values.Where(context.IsResultInScope);
							if (filtered != null)
							{
								List<ResultElement1D> list;
								if (!results1D.TryGetValue(resultType1D.Item1, out list))
								{
									list = new List<ResultElement1D>();
									results1D[resultType1D.Item1] = list;
								}
								list.AddRange(filtered);
							}
						}
						// The reference case's results are gathered with the reference scope
						// predicate into the previous dictionaries, in the same reinforcement
						// order.
						if (referenceCase > -1 && referenceCase < caseIndex)
						{
							values = result.GetResultElement1D(resultType1D.Item1, reinforcement, referenceCase);
							filtered = null;
							if (values != null)
							{
								filtered = values.Where(context.IsReferenceResultInScope);
								if (filtered != null)
								{
									List<ResultElement1D> list;
									if (!previousResults1D.TryGetValue(resultType1D.Item1, out list))
									{
										list = new List<ResultElement1D>();
										previousResults1D[resultType1D.Item1] = list;
									}
									list.AddRange(filtered);
								}
							}
						}
					}
					// Data elements do not depend on the load case, so they are read without a
					// case index.
					foreach (Tuple<DataType, IList<Tuple<string, int>>> dataType in dataTypes)
					{
						IEnumerable<DataElement1D> values = result.GetDataElement1D(dataType.Item1, reinforcement);
						IEnumerable<DataElement1D> filtered = null;
						if (values != null)
						{
							filtered = values.Where(context.IsDataInScope);
							if (filtered != null)
							{
								List<DataElement1D> list;
								if (!data1D.TryGetValue(dataType.Item1, out list))
								{
									list = new List<DataElement1D>();
									data1D[dataType.Item1] = list;
								}
								list.AddRange(filtered);
							}
						}
					}
				}

				// The 2D force entries are grouped by result type in the same way as the 1D ones.
				List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> resultTypes2D = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>>> group in checkValue.ForceInformation2D.Where(DelegateCache.DelegateTargets.IsCheckedResult2D).GroupBy(DelegateCache.DelegateTargets.ResultType2DOf))
				{
					IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> entry in group)
					{
						entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
					}
					resultTypes2D.Add(Tuple.Create(group.Key, entries));
				}

				// Unlike the 1D results, 2D results from every wall are added without a scope
				// filter.
				foreach (Wall2D wall in model.Model.Members.OfType<Wall2D>())
				{
					foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> resultType2D in resultTypes2D)
					{
						IEnumerable<ResultElement2D> values = result.GetResultElement2D(resultType2D.Item1, wall, caseIndex);
						if (values != null)
						{
							List<ResultElement2D> list;
							if (!results2D.TryGetValue(resultType2D.Item1, out list))
							{
								list = new List<ResultElement2D>();
								results2D[resultType2D.Item1] = list;
							}
							list.AddRange(values);
						}
						if (referenceCase > -1 && referenceCase < caseIndex)
						{
							values = result.GetResultElement2D(resultType2D.Item1, wall, referenceCase);
							if (values != null)
							{
								List<ResultElement2D> list;
								if (!previousResults2D.TryGetValue(resultType2D.Item1, out list))
								{
									list = new List<ResultElement2D>();
									previousResults2D[resultType2D.Item1] = list;
								}
								list.AddRange(values);
							}
						}
					}
				}
				// When this case is the reference itself, the current results are reused as the
				// previous ones, so the check compares the case with itself.
				if (referenceCase == caseIndex)
				{
					previousResults1D = results1D;
					previousResults2D = results2D;
				}

				IDRCalcCase calcCase = result.CalcCase;
				// Model bounds and scale are stored on the shared context, which the element scope
				// predicates below read through exportContext.
				context.modelBounds = result.GetModelBounds();
				context.modelScale = GetModelScale(result);
				// Ids to coordinates for every mesh node and vertex; later lookups with ids not
				// present here would throw.
				Dictionary<int, Point> nodePoints = result.AnalysisModel.Nodes.ToDictionary(DelegateCache.DelegateTargets.NodeIdOf, DelegateCache.DelegateTargets.NodePointOf);
				Dictionary<int, Point> vertexPoints = result.AnalysisModel.Vertices.ToDictionary(DelegateCache.DelegateTargets.VertexIdOf, DelegateCache.DelegateTargets.VertexPointOf);
				// Coordinate lists of the wall nodes and vertices, sorted below for range searches
				// along each axis.
				List<Tuple<int, double>> nodesByX = new List<Tuple<int, double>>();
				List<Tuple<int, double>> nodesByY = new List<Tuple<int, double>>();
				List<Tuple<int, double>> vertexesByX = new List<Tuple<int, double>>();
				List<Tuple<int, double>> vertexesByY = new List<Tuple<int, double>>();
				Dictionary<int, IList<IAnalysisElemBase>> nodeElements = new Dictionary<int, IList<IAnalysisElemBase>>();
				Dictionary<int, IList<IAnalysisElemBase>> vertexElements = new Dictionary<int, IList<IAnalysisElemBase>>();
				IList<IAnalysisElemBase> elements;

				// Each 2D element inside the model bounds and owned by a Wall2D registers its
				// corner nodes, 4 for quadrilaterals and 3 otherwise.
				foreach (IFemElement2D element2D in result.AnalysisModel.Elements2D)
				{
					Wall2DElementContext wallScope = new Wall2DElementContext();
					wallScope.exportContext = context;
					wallScope.wallNode = element2D;
					if (wallScope.exportContext.modelBounds.Contains(wallScope.wallNode))
					{
						if (model.Model.Members.FirstOrDefault(wallScope.IsOwnerPart) is Wall2D)
						{
							for (int corner = 0; corner < (wallScope.wallNode.IsQuadrilateral ? 4 : 3); corner++)
							{
								int nodeId = wallScope.wallNode.GetNodeId(corner);
								// A node's coordinates are added to the axis lists only the first
								// time it is seen, so each id appears once even when many elements
								// share it.
								if (!nodeElements.TryGetValue(nodeId, out elements))
								{
									elements = new List<IAnalysisElemBase>();
									nodeElements[nodeId] = elements;
									Point point = nodePoints[nodeId];
									nodesByX.Add(Tuple.Create(nodeId, point.X));
									nodesByY.Add(Tuple.Create(nodeId, point.Y));
								}
								elements.Add(wallScope.wallNode);
							}
						}
					}
				}

				// Polygon elements register their centre node in the node index and each of their
				// vertices in the vertex index.
				foreach (IFemElement2DPoly polyElement in result.AnalysisModel.PolyElements2D)
				{
					PolyElementContext polyScope = new PolyElementContext();
					polyScope.exportContext = context;
					polyScope.plateNode = polyElement;
					if (polyScope.exportContext.modelBounds.Contains(polyScope.plateNode))
					{
						if (model.Model.Members.FirstOrDefault(polyScope.IsOwnerPart) is Wall2D)
						{
							int centerNodeId = polyScope.plateNode.CenterNodeId;
							if (!nodeElements.TryGetValue(centerNodeId, out elements))
							{
								elements = new List<IAnalysisElemBase>();
								nodeElements[centerNodeId] = elements;
								Point point = nodePoints[centerNodeId];
								nodesByX.Add(Tuple.Create(centerNodeId, point.X));
								nodesByY.Add(Tuple.Create(centerNodeId, point.Y));
							}
							elements.Add(polyScope.plateNode);
							foreach (int vertexId in polyScope.plateNode.VertexIds)
							{
								if (!vertexElements.TryGetValue(vertexId, out elements))
								{
									elements = new List<IAnalysisElemBase>();
									vertexElements[vertexId] = elements;
									Point point = vertexPoints[vertexId];
									vertexesByX.Add(Tuple.Create(vertexId, point.X));
									vertexesByY.Add(Tuple.Create(vertexId, point.Y));
								}
								elements.Add(polyScope.plateNode);
							}
						}
					}
				}

				// Sorting both axis lists lets TryFindRange locate the ids whose coordinates fall
				// within an interval.
				nodesByX = nodesByX.OrderBy(DelegateCache.DelegateTargets.NodeSortKeyX).ToList();
				nodesByY = nodesByY.OrderBy(DelegateCache.DelegateTargets.NodeSortKeyY).ToList();
				vertexesByX = vertexesByX.OrderBy(DelegateCache.DelegateTargets.VertexSortKeyX).ToList();
				vertexesByY = vertexesByY.OrderBy(DelegateCache.DelegateTargets.VertexSortKeyY).ToList();

				// The union of all wall regions gives the outer boundary along which crack
				// directions are evaluated.
				List<IRegion2D> wallRegions = new List<IRegion2D>();
				foreach (Wall2D wall in model.Model.Members.OfType<Wall2D>())
				{
					wallRegions.Add(wall.Region);
				}
				double meshSize = result.AnalysisModel.MeshSettings.ElementSize;
				IRegion2D rg = GeometryHelper.Union(wallRegions, true, null, null);
				IList<Tuple<int, Point, Vector, Vector>> boundaryPoints = GeometryHelper.EnumerateRegionBoundaryPoints(rg, true);
				IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> boundaryDirections = null;
				// Boundary directions stay null when the union has no boundary points; the null is
				// still passed to GetBoundaryNodes.
				if (boundaryPoints != null)
				{
					if (boundaryPoints.Count > 0)
					{
						IDictionary<CheckValue2DTools.NodeKey, IList<Tuple<CheckValue2DTools.NodeKey, IList<IAnalysisElemBase>>>> connectivity = CheckValue2DTools.GetPointLineSurfaceConnectivity(result, boundaryPoints.Select(DelegateCache.DelegateTargets.BoundaryPointOf).ToList(), nodePoints, vertexPoints, meshSize);
						boundaryDirections = CheckValue2DTools.GetBoundaryCrackDirections(result, connectivity, caseIndex, nodePoints, vertexPoints);
					}
				}
				// The same two dictionaries are handed to every CollectZoneElements call in this
				// load case.
				Dictionary<int, IList<Point>> elementCorners = new Dictionary<int, IList<Point>>();
				Dictionary<IFemElement2D, double> elementDistances = new Dictionary<IFemElement2D, double>();
				IList<Tuple<CheckValue2DTools.NodeKey, Point, Vector, double>> boundaryNodes = CheckValue2DTools.GetBoundaryNodes(boundaryDirections, rg, nodePoints, vertexPoints);

				// First() requires at least one collected 1D result type, 2D result type and data
				// type; an empty dictionary makes it throw.
				ResultElement1DReader.ResultType firstType1D = results1D.Keys.First();
				ResultElement2DReader.ResultType firstType2D = results2D.Keys.First();
				Dictionary<IAnalysisElemBase, int> elementIndices = new Dictionary<IAnalysisElemBase, int>();
				// Maps each 2D element to its index in the first 2D result list, and that index is
				// used for every 2D result type, so those lists must be ordered alike.
				for (int index = 0; index < results2D[firstType2D].Count; index++)
				{
					elementIndices[results2D[firstType2D][index].Element] = index;
				}
				// Same index map for the data elements, keyed by the 1D element they belong to.
				DataType firstDataType = data1D.Keys.First();
				Dictionary<IFemElement1D, int> dataIndices = new Dictionary<IFemElement1D, int>();
				for (int index = 0; index < data1D[firstDataType].Count; index++)
				{
					dataIndices[data1D[firstDataType][index].Element] = index;
				}
				// The thickness stays 0 when the model has no Member2DAttribute.
				double thickness = 0.0;
				Member2DAttribute member2DAttribute = ((ModelBase)model.Model).GetAttribute<Member2DAttribute>();
				if (member2DAttribute != null)
				{
					thickness = member2DAttribute.Thickness;
				}
				IDictionary<IFemElement1D, Tuple<double, double>> bondAreas = CheckValue2DTools.GetBondAreas(boundaryNodes, reinforcements, model.CrackSettings.MaxSpacing, vertexPoints, result, dataIndices, data1D, checkValue, context.activeNodeIds, thickness);
				IDictionary<int, double> layerValues = null;
				IReinforcement2D currentReinforcement = null;

				// The first 1D result type drives the loop; entryIndex is also used to index the
				// other types and the reference results, which must therefore hold the same
				// entries in the same order.
				for (int entryIndex = 0; entryIndex < results1D[firstType1D].Count; entryIndex++)
				{
					ReinforcementContext reinforcementContext = new ReinforcementContext();
					reinforcementContext.exportContext = context;
					reinforcementContext.reinforcementEntry = results1D[firstType1D][entryIndex];
					IReinforcement2D reinforcement = model.Model.Reinforcements.FirstOrDefault(reinforcementContext.IsOwnerReinforcement);
					// Layer values are fetched again only when the owning reinforcement changes,
					// so consecutive entries of one reinforcement reuse them.
					if (currentReinforcement != reinforcement)
					{
						layerValues = reinforcement.GetElementValues(result.AnalysisModel);
						currentReinforcement = reinforcement;
					}
					IFemElement1D element1D = reinforcementContext.reinforcementEntry.Element;
					Point start = nodePoints[element1D.BeginNodeId];
					Point end = nodePoints[element1D.EndNodeId];
					// Direction runs from the begin node to the end node; unit is its normalised
					// copy and normal is perpendicular to it, both used to widen the search
					// rectangle.
					Vector direction = Point.Subtract(end, start);
					Vector unit = direction;
					unit.Normalize();
					Point middle = Point.Add(start, Vector.Divide(direction, 2.0));
					Vector normal = GeometryHelper.ToVector(GeometryHelper.Perpendicular(direction));
					normal.Normalize();
					Rect bounds = new Rect(start, end);
					IList<IEmbedmentZone> zones = null;
					// Stored bond data supplies the embedment zones; otherwise a single default
					// zone is used.
					DataElement1D bondData = result.GetDataElements(reinforcement).FirstOrDefault(reinforcementContext.IsMatchingData);
					if (bondData != null)
					{
						zones = (bondData as DataBondLimitElement1D).EmbedmentZones;
					}
					else
					{
						// The default zone is built from 0.5 and plus or minus half of 15
						// diameters; a 16 mm bar gives 120 mm.
						double halfLength = reinforcement.Diameter * 15.0 / 2.0;
						List<IEmbedmentZone> defaultZones = new List<IEmbedmentZone>();
						defaultZones.Add(new EmbedmentZone(0.5, halfLength, -halfLength));
						zones = defaultZones;
					}
					Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> zoneInfo = new Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>>(Tuple.Create(start, direction), zones);

					// The rectangle grows to cover each zone's upper and lower limits along the
					// normal, each padded by one mesh size.
					for (int zoneIndex = 0; zoneIndex < zones.Count; zoneIndex++)
					{
						if (zoneIndex == 0)
						{
							// The first zone also adds corners one mesh size before the start
							// point, so the rectangle reaches behind the element.
							Point origin = Point.Subtract(start, Vector.Multiply(unit, meshSize));
							Point corner = Point.Add(origin, Vector.Multiply(normal, zones[zoneIndex].UpperLimit + meshSize));
							bounds.Union(corner);
							corner = Point.Add(origin, Vector.Multiply(normal, zones[zoneIndex].LowerLimit - meshSize));
							bounds.Union(corner);
						}
						double position = 1.0;
						// Every zone except the last is sampled midway between its relative
						// position and the next one; positions 0.2 and 0.6 give 0.4 for the first
						// zone.
						if (zoneIndex < zones.Count - 1)
						{
							position = (zones[zoneIndex].RelativePosition + zones[zoneIndex + 1].RelativePosition) / 2.0;
						}
						Point zonePoint = Point.Add(start, Vector.Multiply(direction, position));
						// The last zone sits at the end point and is pushed one mesh size further
						// along the element.
						if (zoneIndex == zones.Count - 1)
						{
							zonePoint = Point.Add(zonePoint, Vector.Multiply(unit, meshSize));
						}
						Point zoneCorner = Point.Add(zonePoint, Vector.Multiply(normal, zones[zoneIndex].UpperLimit + meshSize));
						bounds.Union(zoneCorner);
						zoneCorner = Point.Add(zonePoint, Vector.Multiply(normal, zones[zoneIndex].LowerLimit - meshSize));
						bounds.Union(zoneCorner);
					}

					// Candidate ids are found only when both the X range and the Y range match;
					// otherwise the list stays null.
					int xFrom = -1;
					int xTo = -1;
					int yFrom = -1;
					int yTo = -1;
					IList<int> nodeIds = null;
					if (TryFindRange(nodesByX, bounds.TopLeft.X, bounds.TopRight.X, out xFrom, out xTo) && TryFindRange(nodesByY, bounds.TopLeft.Y, bounds.BottomLeft.Y, out yFrom, out yTo))
					{
						nodeIds = GetIndices(nodesByX, xFrom, xTo, nodesByY, yFrom, yTo);
					}
					xFrom = -1;
					xTo = -1;
					yFrom = -1;
					yTo = -1;
					IList<int> vertexIds = null;
					if (TryFindRange(vertexesByX, bounds.TopLeft.X, bounds.TopRight.X, out xFrom, out xTo) && TryFindRange(vertexesByY, bounds.TopLeft.Y, bounds.BottomLeft.Y, out yFrom, out yTo))
					{
						vertexIds = GetIndices(vertexesByX, xFrom, xTo, vertexesByY, yFrom, yTo);
					}

					for (int positionIndex = 0; positionIndex < reinforcementContext.reinforcementEntry.Positions.Count; positionIndex++)
					{
						// Positions are skipped when the rectangle found neither nodes nor
						// vertices.
						if (nodeIds == null && vertexIds == null)
						{
							continue;
						}
						// Position results for this sample are taken from every result type at the
						// same entry and position index, with the reference ones only when
						// reference results exist.
						IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> positions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
						IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> previousPositions = previousResults1D != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;
						foreach (ResultElement1DReader.ResultType resultType in results1D.Keys)
						{
							positions[resultType] = results1D[resultType][entryIndex].Positions[positionIndex];
							if (previousResults1D != null)
							{
								previousPositions[resultType] = previousResults1D[resultType][entryIndex].Positions[positionIndex];
							}
						}
						IDictionary<DataType, DataElement1D> dataElements = new Dictionary<DataType, DataElement1D>();
						int dataIndex = dataIndices[element1D];
						foreach (DataType dataType in data1D.Keys)
						{
							dataElements[dataType] = data1D[dataType][dataIndex];
						}

						// Each zone entry names a 2D element near the reinforcement, with a count
						// in Item1 that goes to column 4 and a distance in Item4 used as a
						// fallback for the two bond values.
						foreach (Tuple<int, bool, IAnalysisElemBase, double> zoneEntry in CheckValue2DTools.CollectZoneElements(elementCorners, nodeIds, vertexIds, result, nodeElements, vertexElements, nodePoints, vertexPoints, elementDistances, ref middle, caseIndex, zoneInfo, meshSize))
						{
							ZoneResultContext zoneScope = new ZoneResultContext();
							zoneScope.reinforcementScope = reinforcementContext;
							zoneScope.memberPointEntry = zoneEntry;
							ZoneNodeContext nodeScope = new ZoneNodeContext();
							nodeScope.memberResultScope = zoneScope;
							nodeScope.nodeId = zoneScope.memberPointEntry.Item3;
							IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> nodes2D = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
							IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> previousNodes2D = previousResults2D != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;
							// The zone element must have results in the first 2D result list, or
							// this lookup throws.
							int elementIndex = elementIndices[nodeScope.nodeId];
							foreach (ResultElement2DReader.ResultType resultType in results2D.Keys)
							{
								nodes2D[resultType] = results2D[resultType][elementIndex].ResultElement2DNodes.FirstOrDefault(zoneScope.IsMatchingNode);
								if (previousResults2D != null)
								{
									previousNodes2D[resultType] = previousResults2D[resultType][elementIndex].ResultElement2DNodes.FirstOrDefault(zoneScope.IsMatchingPreviousNode);
								}
							}
							MemberPart2D memberPart = model.Model.Members.OfType<MemberPart2D>().FirstOrDefault(nodeScope.IsOwnerPart);

							// The evaluation inputs combine node values for each requested key
							// with the layer value and the model's crack settings, with flags
							// stored as 1 or 0.
							IDictionary<string, double> values = new Dictionary<string, double>();
							foreach (string key in checkValue.NodeValueKeys)
							{
								values[key] = CheckValue2DTools.GetNodeValue(result.AnalysisModel, element1D, nodeScope.nodeId, key);
							}
							double layerValue = layerValues[element1D.Id];
							values[ResourceStringTable.ReadString(9634)] = layerValue;
							values[ResourceStringTable.ReadString(9653)] = model.CrackSettings.MaxSpacing;
							values[ResourceStringTable.ReadString(9666)] = model.CrackSettings.UseSpacingLimit ? 1 : 0;
							values[ResourceStringTable.ReadString(9689)] = model.CrackSettings.ConsiderTensionStiffening ? 1 : 0;
							// Bond areas from GetBoundaryNodes and GetBondAreas take precedence;
							// otherwise both values use the zone entry's distance and the flag key
							// is not set.
							if (bondAreas.ContainsKey(element1D))
							{
								values[ResourceStringTable.ReadString(9710)] = bondAreas[element1D].Item1;
								values[ResourceStringTable.ReadString(9723)] = bondAreas[element1D].Item2;
								values[ResourceStringTable.ReadString(9740)] = 1.0;
							}
							else
							{
								values[ResourceStringTable.ReadString(9710)] = zoneEntry.Item4;
								values[ResourceStringTable.ReadString(9723)] = zoneEntry.Item4;
							}
							// Evaluate fills checkValue.Values, which the columns below read.
							checkValue.Evaluate(positions, nodes2D, previousPositions, previousNodes2D, dataElements, memberPart, reinforcement, model, calcCase, values);

							// Columns 1 to 6 hold the element id, reinforcement name, 2D element
							// id, zone count, case name and case weight.
							sheet.Cells[row, 1].NumberValue = element1D.Id;
							sheet.Cells[row, 2].Value = string.IsNullOrEmpty(reinforcement.Name) ? "" : reinforcement.Name;
							sheet.Cells[row, 3].NumberValue = nodeScope.nodeId.Id;
							sheet.Cells[row, 4].NumberValue = zoneEntry.Item1;
							sheet.Cells[row, 5].Value = caseName;
							sheet.Cells[row, 6].NumberValue = caseWeight;
							// A column is filled only when its key is present in the evaluated
							// values.
							for (int column = 7; column < 7 + valueKeyIds.Length; column++)
							{
								CopyValueIfPresent(sheet.Cells[row, column], checkValue.Values, ResourceStringTable.ReadString(valueKeyIds[column - 7]));
							}

							// Column 37 shows the stiffening model when its value is present and
							// not NaN, otherwise a default caption.
							string label = ResourceStringTable.ReadString(10033);
							string stiffeningKey = ResourceStringTable.ReadString(10042);
							if (checkValue.Values.ContainsKey(stiffeningKey) && !double.IsNaN(checkValue.Values[stiffeningKey]))
							{
								label = StiffeningModelLabel((StiffeningModel)(int)checkValue.Values[stiffeningKey]);
							}
							sheet.Cells[row, 37].Value = label;

							// Column 38 shows a caption for mode 1 or 2 and stays empty for 0, any
							// other value, or a missing or NaN entry.
							label = "";
							string modeKey = ResourceStringTable.ReadString(10063);
							if (checkValue.Values.ContainsKey(modeKey) && !double.IsNaN(checkValue.Values[modeKey]))
							{
								switch ((int)checkValue.Values[modeKey])
								{
									case 0:
										label = "";
										break;
									case 1:
										label = ResourceStringTable.ReadString(10084);
										break;
									case 2:
										label = ResourceStringTable.ReadString(10105);
										break;
								}
							}
							sheet.Cells[row, 38].Value = label;
							// Advancing by caseCount leaves room for the other cases' rows of this
							// sample.
							row += caseCount;
						}
					}
				}
			}
		}
	}
}
