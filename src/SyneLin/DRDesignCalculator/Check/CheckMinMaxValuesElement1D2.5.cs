/*
 * Evaluates a check value along every tendon result of a 2D wall model and gathers, for each limit
 * and tendon, the entries recorded by CheckMinMaxValue. The corner nodes and region vertices of
 * wall elements are first indexed in lists sorted by X and by Y. Then, for each 1D tendon result,
 * a rectangle is built around its element, widened by an embedment zone and the mesh size, and the
 * sorted lists are used to pick 2D elements near it. For each result position and nearby element,
 * 1D and 2D results and extra variables are gathered, the check value is calculated and the value
 * is passed to CheckMinMaxValue. The gathered entries are then written into the elementValues
 * field under the check value, and the calculation case results are stored and refreshed.
 */
namespace SyneLin.DRDesignCalculator.Check
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SyneLin.DRDesignCalculator.Result;
	using System.Windows;
	using SyneLin.DRDesign;

	internal partial class CheckMinMaxValuesElement1D2
	{
		/// <summary>
		/// All result dictionaries are read in parallel: only the first key of
		/// resultElement1DReader and of resultElements2D drives the loops, and every other key's
		/// list is read with the same item index and position index, so those lists must line up
		/// item for item.
		/// </summary>
		private bool CollectMinMaxValues(IEnumerable<ITendon2D> tendons, IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> resultElements2D, IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> resultElement1DReader, IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> resultElements2DForces, IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> resultElements1D, IDictionary<DataType, List<DataElement1D>> elDataList, CheckValue1D2 checkValue1D, IDRCalcCase calcCase, DRDResult drdResult, HashSet<int> selectedTendonIds)
		{
			IDRModel2D model = drdResult.GetDataModel() as IDRModel2D;
			if (model != null)
			{
				var resultHolder = new ResultHolder();
				// Without 1D results there is nothing to check, so the method exits before any
				// geometry is read.
				if (resultElement1DReader == null || resultElement1DReader.Count == 0)
				{
					return false;
				}

				resultHolder.ModelResult = DRDesignHelper.GetModelResult(drdResult as IDRDResult);
				resultHolder.Parameters = GetCalculationParameters();
				IDictionary<string, double> checkValues = checkValue1D.Limits;
				// Nodes are keyed by store key and vertices by their Index, both reduced to X/Y
				// points; later lookups by an index that is not here throw.
				var nodes = drdResult.Model3D.GetNodeStore().ToDictionary(x => x.Key, x => new System.Windows.Point(x.Value.X, x.Value.Y));
				var vertices = drdResult.Model3D.GetVertexStore().ToDictionary(x => x.Index, x => new System.Windows.Point(x.X, x.Y));
				// Each list pairs a node or vertex index with one coordinate; an index is added
				// only when first met, and the lists are sorted below for the range searches.
				List<Tuple<int, double>> nodeXPoints = new List<Tuple<int, double>>();
				List<Tuple<int, double>> nodeYPoints = new List<Tuple<int, double>>();
				List<Tuple<int, double>> vertexXPoints = new List<Tuple<int, double>>();
				List<Tuple<int, double>> vertexYPoints = new List<Tuple<int, double>>();
				Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>> analysisElementsByNode = new Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>>();
				Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>> analysisElementsByVertice = new Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>>();
				IList<AnalysisModel.IAnalysisElemBase> analysisElements = null;
				// Only 2D elements found in the model result whose member is a Wall2D are indexed;
				// each corner node maps to every such element sharing it, so a node shared by 4
				// quads gets 4 entries.
				foreach (var el in drdResult.Model3D.GetElement2DStore())
				{
					var wallContext = new WallContext();
					wallContext.Context = resultHolder;
					wallContext.Reinforcement = el;
					if (wallContext.Context.ModelResult.Contains(wallContext.Reinforcement))
					{
						if (model.GetModelData().GetMemberStore().FirstOrDefault(wallContext.IsWallMember) is Wall2D)
						{
							for (int i = 0; i < (el.IsQuad ? 4 : 3); i++)
							{
								var index = el.GetVertexIndex(i);
								if (!analysisElementsByNode.TryGetValue(index, out analysisElements))
								{
									analysisElements = new List<AnalysisModel.IAnalysisElemBase>();
									analysisElementsByNode.Add(index, analysisElements);
									var node = nodes[index];
									nodeXPoints.Add(Tuple.Create(index, node.X));
									nodeYPoints.Add(Tuple.Create(index, node.Y));
								}
								analysisElements.Add(el);
							}
						}
					}
				}

				// Polygon elements register their own node and also each region vertex, so they
				// can be found through either the node lists or the vertex lists.
				foreach (var el in drdResult.Model3D.GetElement2DPolyStore())
				{
					var wallPartContext = new WallPartContext();
					wallPartContext.Context = resultHolder;
					wallPartContext.Vertex2 = el;
					if (wallPartContext.Context.ModelResult.Contains(wallPartContext.Vertex2))
					{
						if (model.GetModelData().GetMemberStore().FirstOrDefault(wallPartContext.IsWallMember) is Wall2D)
						{
							int nodeIndex = el.NodeIndex;
							if (!analysisElementsByNode.TryGetValue(nodeIndex, out analysisElements))
							{
								analysisElements = new List<AnalysisModel.IAnalysisElemBase>();
								analysisElementsByNode.Add(nodeIndex, analysisElements);
								var node = nodes[nodeIndex];
								nodeXPoints.Add(Tuple.Create(nodeIndex, node.X));
								nodeYPoints.Add(Tuple.Create(nodeIndex, node.Y));
							}
							analysisElements.Add(el);

							foreach (var regionIndex in el.RegionIndices)
							{
								if (!analysisElementsByVertice.TryGetValue(regionIndex, out analysisElements))
								{
									analysisElements = new List<AnalysisModel.IAnalysisElemBase>();
									analysisElementsByVertice.Add(regionIndex, analysisElements);
									var vertice = vertices[regionIndex];
									vertexXPoints.Add(Tuple.Create(regionIndex, vertice.X));
									vertexYPoints.Add(Tuple.Create(regionIndex, vertice.Y));
								}
								analysisElements.Add(el);
							}
						}
					}
				}

				// Sorted ascending by coordinate, with each index kept beside its coordinate.
				nodeXPoints = nodeXPoints.OrderBy(x => x.Item2).ToList();
				nodeYPoints = nodeYPoints.OrderBy(x => x.Item2).ToList();
				vertexXPoints = vertexXPoints.OrderBy(x => x.Item2).ToList();
				vertexYPoints = vertexYPoints.OrderBy(x => x.Item2).ToList();

				// The region of every Wall2D member is gathered and passed to SPBFromRegions.
				var regions = new List<CI.Geometry2D.IRegion2D>();

				foreach (var wall in model.GetModelData().GetMemberStore().OfType<Wall2D>())
				{
					regions.Add(wall.GetRegion());
				}

				// The mesh element size is used as the margin added around each tendon element's
				// rectangle.
				double tendonWidth = drdResult.Model3D.GetCalculationSetup().ElementSize;
				RegionFunctions.SPBFromRegions(regions, true, null, null);

				var dictPointTrajs = new Dictionary<int, IList<Point>>();
				var elementsPoints = new Dictionary<AnalysisModel.IFemElement2D, double>();
				var embedmentZones = new Dictionary<string, IDictionary<int, CheckMinMaxValue1D>>();
				var embedmentZonesCreated = new Dictionary<string, IDictionary<int, CheckMinMaxValue1D>>();
				var resType1D = resultElement1DReader.Keys.First();
				var resType2D = resultElements2D.Keys.First();
				var resultElementsByElement = new Dictionary<AnalysisModel.IAnalysisElemBase, int>();

				// Maps each 2D element to its position in the first 2D result list; Add throws if
				// one element appears twice.
				for (int i = 0; i < resultElements2D[resType2D].Count; i++)
				{
					resultElementsByElement.Add(resultElements2D[resType2D][i].Element, i);
				}

				IDictionary<int, double> tendonLengths = null;

				// Tendon lengths are recomputed only when the matched tendon differs from the
				// previous result's, so consecutive results of one tendon share one lookup.
				ITendon2D tendonPrevious = null;
				for (int index = 0; index < resultElement1DReader[resType1D].Count; index++)
				{
					var res = new TendonContext();
					res.Context = resultHolder;
					res.ResultKey = resultElement1DReader[resType1D][index];

					var t = model.GetModelData().GetTendonStore().FirstOrDefault(res.MatchesTendon);

					if (tendonPrevious != t)
					{
						tendonLengths = DRDesignHelper.ResponseTendonLengthMM(t, drdResult.Model3D);
						tendonPrevious = t;
					}

					// p1 and p2 are the element's end nodes, localX and normal are unit vectors
					// along and across it, and r starts as the box around the two ends.
					var p1 = nodes[res.ResultKey.Element.NodeIndex1];
					var p2 = nodes[res.ResultKey.Element.NodeIndex2];
					var dr = (p2 - p1);
					var localX = dr;
					localX.Normalize();
					var middle = p1 + (dr / 2);
					var normal = dr.Perpendicular().ToVector();
					normal.Normalize();
					Rect r = new Rect(p1, p2);
					// The zone reaches 7.5 diameters; a diameter of 16 gives 0.5 * 15 * 16 = 120.
					double storedWidth = 0.5 * 15 * t.Diameter;

					// One embedment zone is built from 0.5 and plus or minus storedWidth; t3
					// bundles start point, direction and zones for GetZoneElements.
					List<AnalysisModel.IEmbedmentZone> embedmentZoneRects = new List<AnalysisModel.IEmbedmentZone>();
					embedmentZoneRects.Add(new AnalysisModel.EmbedmentZone(0.5, storedWidth, -storedWidth));
					IList<AnalysisModel.IEmbedmentZone> embedmentZones2D = embedmentZoneRects;
					var t3 = Tuple.Create(Tuple.Create(p1, dr), embedmentZones2D);

					// With one zone, i is both first and last: corners tendonWidth behind p1 and,
					// since left stays 1, tendonWidth past p2 are added. For p1 (0,0), p2
					// (1000,0), tendonWidth 100, Top 120 and Bottom -120, r spans X from -100 to
					// 1100 and Y from -220 to 220.
					for (int i = 0; i < embedmentZones2D.Count; i++)
					{
						if (i == 0)
						{
							var pt = p1 - (localX * tendonWidth);
							var pt1 = pt + (normal * (embedmentZones2D[i].Top + tendonWidth));
							r.Union(pt1);
							pt1 = pt + (normal * (embedmentZones2D[i].Bottom - tendonWidth));
							r.Union(pt1);
						}
						double left = 1;

						// Between two zones the split lies midway between their positions, so
						// zones at 0.25 and 0.75 split at 0.5.
						if (i < embedmentZones2D.Count - 1)
						{
							left = (embedmentZones2D[i].Position + embedmentZones2D[i + 1].Position) / 2;
						}
						var pt2 = p1 + (dr * left);
						if (i == embedmentZones2D.Count - 1)
						{
							pt2 = pt2 + (localX * tendonWidth);
						}
						var pt3 = pt2 + (normal * (embedmentZones2D[i].Top + tendonWidth));
						r.Union(pt3);
						pt3 = pt2 + (normal * (embedmentZones2D[i].Bottom - tendonWidth));
						r.Union(pt3);
					}

					// The out values start at -1 and are reset before the vertex search, so values
					// from the node search are not carried over.
					int minX = -1;
					int maxX = -1;
					int minY = -1;
					int maxY = -1;

					IList<int> elementsIndices = null;
					// X is searched from the rectangle's left to right edge and Y from Top to
					// Bottom; candidates are set only when both searches succeed, otherwise they
					// stay null.
					if (ZSpbTools.GetExtremes(nodeXPoints, r.TopLeft.X, r.TopRight.X, out minX, out maxX))
					{
						if (ZSpbTools.GetExtremes(nodeYPoints, r.TopLeft.Y, r.BottomLeft.Y, out minY, out maxY))
						{
							elementsIndices = ZSpbTools.IntersectRanges(nodeXPoints, minX, maxX, nodeYPoints, minY, maxY);
						}
					}

					minX = -1;
					maxX = -1;
					minY = -1;
					maxY = -1;

					IList<int> elementsIndices2 = null;
					if (ZSpbTools.GetExtremes(vertexXPoints, r.TopLeft.X, r.TopRight.X, out minX, out maxX))
					{
						if (ZSpbTools.GetExtremes(vertexYPoints, r.TopLeft.Y, r.BottomLeft.Y, out minY, out maxY))
						{
							elementsIndices2 = ZSpbTools.IntersectRanges(vertexXPoints, minX, maxX, vertexYPoints, minY, maxY);
						}
					}

					int tendonId = t.Id;

					for (int position = 0; position < resultElement1DReader[resType1D][index].Positions.Count; position++)
					{
						// Positions are skipped when neither the node search nor the vertex search
						// found candidates.
						if (elementsIndices != null || elementsIndices2 != null)
						{
							IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultPositions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
							// Force results are collected only when resultElements1D is given;
							// otherwise null is passed to Calculate.
							IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resultPositionsForce = resultElements1D != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;
							foreach (var resType1DOther in resultElement1DReader.Keys)
							{
								resultPositions.Add(resType1DOther, resultElement1DReader[resType1DOther][index].Positions[position]);

								if (resultElements1D != null)
								{
									resultPositionsForce.Add(resType1DOther, resultElements1D[resType1DOther][index].Positions[position]);
								}
							}

							double relativePosition = GetRelativePosition(res.ResultKey.Element.Id, resultElement1DReader[resType1D][index].Positions[position].Position);

							// dictPointTrajs and elementsPoints persist across all results and
							// positions, and middle is passed by reference, so the call can change
							// it for later positions. Each yielded tuple's Item3 is the 2D element
							// and Item4 is its number.
							foreach (var zoneElement in ZSpbTools.GetZoneElements(dictPointTrajs, elementsIndices, elementsIndices2, drdResult as IDRDResult, analysisElementsByNode, analysisElementsByVertice, nodes, vertices, elementsPoints, ref middle, index, t3, tendonWidth))
							{
								var elementCheck = new ElementCheckContext();
								elementCheck.ReinforcementState = res;
								elementCheck.Result2 = zoneElement;
								var filter = new MemberPartFilter();
								filter.Context = elementCheck;
								filter.Element = filter.Context.Result2.Item3;

								IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resulElements2DPositions = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
								IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resulElements2DPositionsForce = resultElements2DForces != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;
								// The element must be in the first 2D result list, or the indexer
								// throws.
								int elementPosition = resultElementsByElement[filter.Element];
								foreach (var resType2DOther in resultElements2D.Keys)
								{
									// For each 2D result type, the first node matching the context
									// is taken, or null if none matches.
									resulElements2DPositions.Add(resType2DOther, resultElements2D[resType2DOther][elementPosition].Nodes.FirstOrDefault(filter.Context.MatchesNode));

									if (resultElements2DForces != null)
									{
										resulElements2DPositionsForce.Add(resType2DOther, resultElements2DForces[resType2DOther][elementPosition].Nodes.FirstOrDefault(filter.Context.MatchesForceNode));
									}
								}

								// Null when no member part matches the element.
								MemberPart2D tri2d = model.GetModelData().GetMemberStore().OfType<MemberPart2D>().FirstOrDefault(filter.MatchesMemberPart);
								var minMaxValue = new Dictionary<string, double>();
								foreach (var key in checkValue1D.VariableNames)
								{
									minMaxValue[key] = DRDesignHelper.GetResultValue(drdResult.Model3D, filter.Context.ReinforcementState.ResultKey.Element, filter.Element, key);
								}

								// These special keys are assigned after the named variables, so
								// they overwrite any variable of the same name; _number_x and
								// _number_y both get Item4.
								double tendonLength = tendonLengths[filter.Context.ReinforcementState.ResultKey.Element.Id];
								minMaxValue["_1_node"] = tendonLength;
								minMaxValue["_2_node"] = model.GetCalculationDataElement().Precision;
								minMaxValue["_model"] = model.GetCalculationDataElement().IsGeometricalModel ? 1 : 0;
								minMaxValue["_2d"] = model.GetCalculationDataElement().Is2DModel ? 1 : 0;
								minMaxValue["_number_x"] = filter.Context.Result2.Item4;
								minMaxValue["_number_y"] = filter.Context.Result2.Item4;

								// One calculated value is passed to CheckMinMaxValue once per
								// limit, which updates the two dictionaries keyed by limit name
								// and tendon id.
								double s = checkValue1D.Calculate(resultPositions, resulElements2DPositions, resultPositionsForce, resulElements2DPositionsForce, null, tri2d, t, model, calcCase, minMaxValue);
								foreach (var checkValue in checkValues)
								{
									CheckMinMaxValue(embedmentZones, embedmentZonesCreated, checkValue.Key, s, checkValue1D, checkValue.Value, tendonId, relativePosition, t, filter.Context.ReinforcementState.ResultKey.Element.Id, position);
								}
							}
						}
					}
				}

				// Results are kept per check value; an existing entry is cleared, so a new run
				// replaces earlier results.
				IDictionary<string, IDictionary<int, IList<CheckMinMaxValue1D>>> valuesByKey;
				if (elementValues.TryGetValue(checkValue1D, out valuesByKey))
				{
					valuesByKey.Clear();
				}
				else
				{
					valuesByKey = new Dictionary<string, IDictionary<int, IList<CheckMinMaxValue1D>>>();
					elementValues.Add(checkValue1D, valuesByKey);
				}

				// valuesByKey was emptied or created just above, so each limit gets a new
				// per-tendon dictionary.
				foreach (var checkValue in checkValues)
				{
					IDictionary<int, IList<CheckMinMaxValue1D>> valuesByTendon;
					if (valuesByKey.TryGetValue(checkValue.Key, out valuesByTendon))
					{
						valuesByTendon.Clear();
					}
					else
					{
						valuesByTendon = new Dictionary<int, IList<CheckMinMaxValue1D>>();
						valuesByKey.Add(checkValue.Key, valuesByTendon);
					}

					// Entries are written only for limits present in both dictionaries, and only
					// for tendons found in both; others get no list.
					if (embedmentZones.ContainsKey(checkValue.Key) && embedmentZonesCreated.ContainsKey(checkValue.Key))
					{
						IDictionary<int, CheckMinMaxValue1D> minValues = embedmentZones[checkValue.Key];
						IDictionary<int, CheckMinMaxValue1D> maxValues = embedmentZonesCreated[checkValue.Key];
						// The tendons argument decides which tendons are reported; a tendon id
						// given twice makes Add throw.
						foreach (var tendon in tendons)
						{
							int id = tendon.Id;
							if (minValues.ContainsKey(id) && maxValues.ContainsKey(id))
							{
								// When both entries compare equal, that one entry is marked MinMax
								// and stored alone; otherwise both are stored, the embedmentZones
								// entry first.
								if (minValues[id] == maxValues[id])
								{
									minValues[id].MinMax = MinMax.MinMax;
									valuesByTendon.Add(id, new List<CheckMinMaxValue1D> { minValues[id] });
								}
								else
								{
									valuesByTendon.Add(id, new List<CheckMinMaxValue1D> { minValues[id], maxValues[id] });
								}
							}
						}
					}
				}

				// Results of the calculation case are stored and the result object refreshed
				// before reporting success.
				DRDesignHelper.StoreResults(drdResult.CalculationCase, drdResult.Results);
				drdResult.UpdateResults();
				return true;
			}

			// Reached when the data model is not a 2D model.
			return false;
		}
	}
}
