/*
 * Collects, for one check value, the smallest and largest computed result per reinforcement and
 * limit name along the 1D bar elements of a 2D wall model. It first indexes the wall elements'
 * nodes and polygon vertices in coordinate-sorted lists and maps each element to its row in the 2D
 * result and data lists. For every bar result it then widens a box around the bar by its embedment
 * zones, finds the nearby nodes and vertices, and evaluates checkValue at each bar position
 * against each nearby point. The extremes are kept through UpdateMinMax and stored in the shared
 * elementValues dictionary. Issues are updated at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignCalculator.Result;
using Singletons;

namespace SyneLin.DRDesignCalculator.Check
{
	internal partial class CheckMinMaxValuesElement1D2
	{
		/// <summary>
		/// Returns false when the model is not 2D or there are no 1D results, and true after
		/// storing. Enumerable.First on the keys of result2DValues and dataValues throws on an
		/// empty dictionary, so both must hold at least one type.
		/// </summary>
		private bool CollectMinMaxValues(IEnumerable<IReinforcement2D> allReinforcements, IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> result2DValues, IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> result1DValues, IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> reinforcement2DValues, IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> reinforcement1DValues, IDictionary<DataType, List<DataElement1D>> dataValues, CheckValue1D2 checkValue, IDRCalcCase calculCase, DRDResult drdResult, HashSet<int> runAnchorages)
		{
			// The as-cast yields null for models that are not 2D, and those fall through to the
			// final else that returns false.
			IDRModel2D model = drdResult.Model as IDRModel2D;
			if (model != null)
			{
				// Leaving here before any work means elementValues keeps whatever it held for this
				// checkValue.
				if (result1DValues == null || result1DValues.Count == 0)
					return false;
				var modelResult = CheckValue2DTools.GetModelResult(drdResult);
				var parameters = CreateParameters();
				IDictionary<string, double> limits = checkValue.Limits;
				// Mesh node index to XY point, with Z dropped. Node indexes and vertex indexes are
				// separate numbering spaces, so two maps are kept.
				Dictionary<int, Point> geometryPoints = Enumerable.ToDictionary<KeyValuePair<int, IPoint3D>, int, Point>(drdResult.Mesh.NodeCoordinates, p => p.Key, p => p.Value.to2DPointInXY());
				Dictionary<int, Point> vertices = Enumerable.ToDictionary<IVertex, int, Point>(drdResult.Mesh.Vertices, v => v.Index, v => v.Point.to2DPointInXY());
				// deltaX and deltaXMax pair each wall node with its X and its Y; deltaY and
				// deltaYMax do the same for polygon vertices. Once sorted below, they serve as
				// range-search arrays for FindIndexes.
				List<Tuple<int, double>> deltaX = new List<Tuple<int, double>>();
				List<Tuple<int, double>> deltaXMax = new List<Tuple<int, double>>();
				List<Tuple<int, double>> deltaY = new List<Tuple<int, double>>();
				List<Tuple<int, double>> deltaYMax = new List<Tuple<int, double>>();
				// Node to the elements that touch it. A node shared by four quads gets one entry
				// in deltaX and deltaXMax but four elements in its list.
				Dictionary<int, IList<IAnalysisElemBase>> dictPoint2Element = new Dictionary<int, IList<IAnalysisElemBase>>();
				Dictionary<int, IList<IAnalysisElemBase>> dictVertex2Element = new Dictionary<int, IList<IAnalysisElemBase>>();
				foreach (IFemElement2D element2D in drdResult.Mesh.Elements2D)
				{
					// Only elements in the model result that belong to a Wall2D part are indexed,
					// so nodes of other parts are never sampled.
					if (modelResult.Contains(element2D))
					{
						if (Enumerable.FirstOrDefault<MemberPart>(model.Member.Parts, p => p.Id == element2D.Owner.Id) is Wall2D)
						{
							int index1 = 0;
							// Quads contribute four corner nodes, triangles three.
							while (index1 < (element2D.IsQuad ? 4 : 3))
							{
								int num1 = element2D.GetNodeIndex(index1);
								IList<IAnalysisElemBase> analysisElemBaseList1;
								// A node's coordinates are recorded only the first time it is met,
								// which keeps each node to a single entry in the sorted lists.
								if (!dictPoint2Element.TryGetValue(num1, out analysisElemBaseList1))
								{
									analysisElemBaseList1 = new List<IAnalysisElemBase>();
									dictPoint2Element.Add(num1, analysisElemBaseList1);
									Point geometryPoint = geometryPoints[num1];
									deltaX.Add(Tuple.Create<int, double>(num1, geometryPoint.X));
									deltaXMax.Add(Tuple.Create<int, double>(num1, geometryPoint.Y));
								}
								analysisElemBaseList1.Add(element2D);
								++index1;
							}
						}
					}
				}
				foreach (IFemElement2DPoly femElement2DPoly in drdResult.Mesh.Elements2DPoly)
				{
					if (modelResult.Contains(femElement2DPoly))
					{
						if (Enumerable.FirstOrDefault<MemberPart>(model.Member.Parts, p => p.Id == femElement2DPoly.Owner.Id) is Wall2D)
						{
							// Polygon elements add only their central node to the node index;
							// their outline vertices go to the separate vertex index.
							int nodeIndex = femElement2DPoly.CentralNodeIndex;
							IList<IAnalysisElemBase> analysisElemBaseList2;
							if (!dictPoint2Element.TryGetValue(nodeIndex, out analysisElemBaseList2))
							{
								analysisElemBaseList2 = new List<IAnalysisElemBase>();
								dictPoint2Element.Add(nodeIndex, analysisElemBaseList2);
								Point geometryPoint = geometryPoints[nodeIndex];
								deltaX.Add(Tuple.Create<int, double>(nodeIndex, geometryPoint.X));
								deltaXMax.Add(Tuple.Create<int, double>(nodeIndex, geometryPoint.Y));
							}
							analysisElemBaseList2.Add(femElement2DPoly);
							foreach (int vertexIndex in femElement2DPoly.VertexIndices)
							{
								IList<IAnalysisElemBase> analysisElemBaseList3;
								if (!dictVertex2Element.TryGetValue(vertexIndex, out analysisElemBaseList3))
								{
									analysisElemBaseList3 = new List<IAnalysisElemBase>();
									dictVertex2Element.Add(vertexIndex, analysisElemBaseList3);
									Point vertex2 = vertices[vertexIndex];
									deltaY.Add(Tuple.Create<int, double>(vertexIndex, vertex2.X));
									deltaYMax.Add(Tuple.Create<int, double>(vertexIndex, vertex2.Y));
								}
								analysisElemBaseList3.Add(femElement2DPoly);
							}
						}
					}
				}
				// Sorting by coordinate lets FindIndexes bound a range of entries between two
				// values, while Item1 keeps the node or vertex index for mapping back.
				deltaX = Enumerable.ToList<Tuple<int, double>>(Enumerable.OrderBy<Tuple<int, double>, double>((IEnumerable<Tuple<int, double>>) deltaX, (Func<Tuple<int, double>, double>) (n => n.Item2)));
				deltaXMax = Enumerable.ToList<Tuple<int, double>>(Enumerable.OrderBy<Tuple<int, double>, double>((IEnumerable<Tuple<int, double>>) deltaXMax, (Func<Tuple<int, double>, double>) (n => n.Item2)));
				deltaY = Enumerable.ToList<Tuple<int, double>>(Enumerable.OrderBy<Tuple<int, double>, double>((IEnumerable<Tuple<int, double>>) deltaY, (Func<Tuple<int, double>, double>) (n => n.Item2)));
				deltaYMax = Enumerable.ToList<Tuple<int, double>>(Enumerable.OrderBy<Tuple<int, double>, double>((IEnumerable<Tuple<int, double>>) deltaYMax, (Func<Tuple<int, double>, double>) (n => n.Item2)));
				List<IRegion2D> wall2DList = new List<IRegion2D>();
				// Every Wall2D contour is included, whether or not its elements are in the model
				// result.
				foreach (Wall2D wall2D in Enumerable.OfType<Wall2D>(model.Member.Parts))
					wall2DList.Add(wall2D.Contour);
				// The bottom anchorage length serves as the margin added around each bar's box and
				// is passed to node grouping and point search.
				double isBottomAnchor = drdResult.Mesh.Settings.BottomAnchorage;
				IRegion2D union = Region2DFactory.Union(wall2DList, true, null, null);
				IList<Tuple<int, Point, Vector, Vector>> boundaryNodes = union.GetBoundaryNodes(true);
				IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> dictNodeSeparatedMatrix = null;
				// With no boundary nodes on the union, dictNodeSeparatedMatrix stays null and is
				// passed that way to GetPointsWithElements.
				if (boundaryNodes != null && boundaryNodes.Count > 0)
				{
					List<Point> points = Enumerable.ToList<Point>(Enumerable.Select<Tuple<int, Point, Vector, Vector>, Point>(boundaryNodes, p => p.Item2));
					IDictionary<CheckValue2DTools.NodeKey, IList<Tuple<CheckValue2DTools.NodeKey, IList<IAnalysisElemBase>>>> nodeGroups = CheckValue2DTools.GetNodeGroups(drdResult, points, geometryPoints, vertices, isBottomAnchor);
					dictNodeSeparatedMatrix = CheckValue2DTools.GetSeparatedMatrix(drdResult, nodeGroups, index, geometryPoints, vertices);
				}
				// These two dictionaries are created once and handed to FindUsedPoints on every
				// iteration, so anything stored in them carries over from one bar and position to
				// the next.
				Dictionary<int, IList<Point>> element2PointsInCFrame = new Dictionary<int, IList<Point>>();
				Dictionary<IFemElement2D, double> dictFemElement2DThickness = new Dictionary<IFemElement2D, double>();
				IList<Tuple<CheckValue2DTools.NodeKey, Point, Vector, double>> listPointsWithElements = CheckValue2DReaderTools.GetPointsWithElements(dictNodeSeparatedMatrix, union, geometryPoints, vertices);
				// Keyed by limit name, then by reinforcement id, and filled by UpdateMinMax.
				Dictionary<string, IDictionary<int, CheckMinMaxValue1D>> minValues = new Dictionary<string, IDictionary<int, CheckMinMaxValue1D>>();
				Dictionary<string, IDictionary<int, CheckMinMaxValue1D>> maxValues = new Dictionary<string, IDictionary<int, CheckMinMaxValue1D>>();
				// The first key of each result dictionary fixes the row order. Every other result
				// type is read at the same row index, so all lists within a dictionary must be
				// aligned with the first one.
				ResultElement1DReader.ResultType firstResult1DType = Enumerable.First<ResultElement1DReader.ResultType>(result1DValues.Keys);
				ResultElement2DReader.ResultType firstResult2DType = Enumerable.First<ResultElement2DReader.ResultType>(result2DValues.Keys);
				Dictionary<IAnalysisElemBase, int> dictElement2Result2DIndex = new Dictionary<IAnalysisElemBase, int>();
				// Dictionary.Add throws on a repeated key, so each element may appear only once in
				// the first 2D result list. The same holds for the data list below.
				for (int result2DIndex = 0; result2DIndex < result2DValues[firstResult2DType].Count; ++result2DIndex)
					dictElement2Result2DIndex.Add(result2DValues[firstResult2DType][result2DIndex].Element, result2DIndex);
				DataType firstDataType = Enumerable.First<DataType>(dataValues.Keys);
				Dictionary<IFemElement1D, int> dictElement2DataIndex = new Dictionary<IFemElement1D, int>();
				for (int dataIndex = 0; dataIndex < dataValues[firstDataType].Count; ++dataIndex)
					dictElement2DataIndex.Add(dataValues[firstDataType][dataIndex].Element, dataIndex);
				// Layer distance defaults to 0 when the member has no Member2DAttribute.
				double num = 0.0;
				Member2DAttribute attribute = model.Member.GetAttribute<Member2DAttribute>();
				if (attribute != null)
					num = attribute.LayerDistance;
				// Per-bar wall limits. Where a bar has an entry, these values replace the
				// point-based ones further down.
				IDictionary<IFemElement1D, Tuple<double, double>> wallLimits = SpecialLimitsOnMemberHelper.GetWallLimits(listPointsWithElements, allReinforcements, model.Settings.Thickness, geometryPoints, drdResult, dictElement2DataIndex, dataValues, checkValue, runAnchorages, num);
				// Alignment values are fetched again only when the reinforcement differs from the
				// previous result's. Results grouped by reinforcement therefore call
				// GetRebarAlignmentValues once per group.
				IDictionary<int, double> dictAligmentValue = null;
				IReinforcement2D reinforcement2D2 = null;
				for (int resultIndex = 0; resultIndex < result1DValues[firstResult1DType].Count; ++resultIndex)
				{
					ResultElement1D resultElement1D1 = result1DValues[firstResult1DType][resultIndex];
					IReinforcement2D reinforcement2D3 = Enumerable.FirstOrDefault<IReinforcement2D>(model.Member.Reinforcement, re => re.Id == resultElement1D1.MemberReinforcementId);
					if (reinforcement2D2 != reinforcement2D3)
					{
						dictAligmentValue = reinforcement2D3.GetRebarAlignmentValues(drdResult.Mesh);
						reinforcement2D2 = reinforcement2D3;
					}
					// The bar's endpoints give its direction vector, its midpoint point3 (passed
					// by ref to FindUsedPoints) and vector1, the normalized negated perpendicular
					// along which the zone widths are laid off.
					Point point1 = geometryPoints[resultElement1D1.Element.NodeFromIndex];
					Point point2 = geometryPoints[resultElement1D1.Element.NodeToIndex];
					Vector vector = point2 - point1;
					Vector unitVector = vector;
					unitVector.Normalize();
					Point point3 = point1 + vector / 2.0;
					Vector vector1 = -vector.Perpendicular();
					vector1.Normalize();
					// The box starts as the bar's own span and is widened by each zone's outer
					// points.
					Rect bbox = new Rect(point1, point2);
					IList<IEmbedmentZone> embedmentZoneList = null;
					DataElement1D dataElement1D = Enumerable.FirstOrDefault<DataElement1D>(drdResult.GetDataElements((IReinforcement) reinforcement2D3), v => v.IndexMemberReinforcement == resultElement1D1.MemberReinforcementId);
					// Zones come from the bar's bond-limit data when present. Otherwise one
					// default zone is built from 0.5 and plus or minus 7.5 diameters; for a
					// diameter of 0.016 that is 0.12 on each side.
					if (dataElement1D != null)
					{
						embedmentZoneList = (dataElement1D as DataBondLimitElement1D).EmbedmentZones;
					}
					else
					{
						double num1 = reinforcement2D3.Diameter * 15.0 / 2.0;
						List<IEmbedmentZone> embedmentZoneList1 = new List<IEmbedmentZone>();
						embedmentZoneList1.Add(new EmbedmentZone(0.5, num1, -num1));
						embedmentZoneList = embedmentZoneList1;
					}
					Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> tuple = Tuple.Create(Tuple.Create(point1, vector), embedmentZoneList);
					// Each zone spans up to the midpoint between its Position and the next zone's
					// Position, as a fraction of the bar, and the last zone spans to 1.0. For
					// zones at 0.25 and 0.75, zone 0 adds points at 0.5 of the bar and zone 1 adds
					// points at the end plus the anchorage length. Widths are Max plus anchorage
					// and Min minus anchorage.
					for (int zoneIndex = 0; zoneIndex < embedmentZoneList.Count; ++zoneIndex)
					{
						if (zoneIndex == 0)
						{
							// Zone 0 also adds points at the bar start, pulled back by the
							// anchorage length along the bar.
							Point point = point1 - unitVector * isBottomAnchor;
							Point position1 = point + vector1 * (embedmentZoneList[zoneIndex].Max + isBottomAnchor);
							bbox.Union(position1);
							Point position2 = point + vector1 * (embedmentZoneList[zoneIndex].Min - isBottomAnchor);
							bbox.Union(position2);
						}
						double num1 = 1.0;
						if (zoneIndex < embedmentZoneList.Count - 1)
							num1 = (embedmentZoneList[zoneIndex].Position + embedmentZoneList[zoneIndex + 1].Position) / 2.0;
						Point position3 = point1 + vector * num1;
						if (zoneIndex == embedmentZoneList.Count - 1)
							position3 = position3 + unitVector * isBottomAnchor;
						Point position4 = position3 + vector1 * (embedmentZoneList[zoneIndex].Max + isBottomAnchor);
						bbox.Union(position4);
						Point position5 = position3 + vector1 * (embedmentZoneList[zoneIndex].Min - isBottomAnchor);
						bbox.Union(position5);
					}
					int index1 = -1;
					int index2 = -1;
					int index3 = -1;
					int index4 = -1;
					bool foundX;
					// A node search runs on X within the box's X range, then on Y within its Y
					// range. In a WPF Rect, TopLeft.Y is the smaller Y, so each range is
					// ascending. GetAllIndexes combines the two hits.
					if (CheckValue2DTools.FindIndexes(deltaX, bbox.TopLeft.X, bbox.TopRight.X, out index1, out index2))
						foundX = CheckValue2DTools.FindIndexes(deltaXMax, bbox.TopLeft.Y, bbox.BottomLeft.Y, out index3, out index4);
					else
						foundX = false;
					// second stays null when no wall node falls inside the box; third plays the
					// same role for polygon vertices.
					IList<int> second = null;
					if (foundX)
						second = CheckValue2DTools.GetAllIndexes(deltaX, index1, index2, deltaXMax, index3, index4);
					// The indexes are reset so that the vertex search starts clean.
					index1 = -1;
					index2 = -1;
					index3 = -1;
					index4 = -1;
					bool foundY;
					if (CheckValue2DTools.FindIndexes(deltaY, bbox.TopLeft.X, bbox.TopRight.X, out index1, out index2))
						foundY = CheckValue2DTools.FindIndexes(deltaYMax, bbox.TopLeft.Y, bbox.BottomLeft.Y, out index3, out index4);
					else
						foundY = false;
					IList<int> third = null;
					if (foundY)
						third = CheckValue2DTools.GetAllIndexes(deltaY, index1, index2, deltaYMax, index3, index4);
					int reinforcementId = reinforcement2D3.Id;
					for (int positionIndex = 0; positionIndex < resultElement1D1.Positions.Count; ++positionIndex)
					{
						// The test does not depend on positionIndex, so a bar with neither nodes
						// nor vertices near it contributes no values at any position.
						if (second != null || third != null)
						{
							// For each result type, this gathers the entry at the same bar row and
							// position.
							IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> positions1D = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
							IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> reinforcementPositions1D = reinforcement1DValues != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;
							foreach (ResultElement1DReader.ResultType resultType in result1DValues.Keys)
							{
								positions1D.Add(resultType, result1DValues[resultType][resultIndex].Positions[positionIndex]);
								if (reinforcement1DValues != null)
									reinforcementPositions1D.Add(resultType, reinforcement1DValues[resultType][resultIndex].Positions[positionIndex]);
							}
							double positionX = GetPositionOnMember(resultElement1D1.Element.Id, resultElement1D1.Positions[positionIndex].Coordinate);
							IDictionary<DataType, DataElement1D> dataByType = new Dictionary<DataType, DataElement1D>();
							// The data row is looked up by element. The indexer throws if the bar
							// has no data entry.
							int dataIndex = dictElement2DataIndex[resultElement1D1.Element];
							foreach (DataType dataType in dataValues.Keys)
								dataByType.Add(dataType, dataValues[dataType][dataIndex]);
							// Each used point supplies a node index in Item1, the 2D element in
							// Item3 and, in Item4, the value used when the bar has no wall limit.
							foreach (Tuple<int, bool, IAnalysisElemBase, double> usedPoint in CheckValue2DTools.FindUsedPoints(element2PointsInCFrame, second, third, drdResult, dictPoint2Element, dictVertex2Element, geometryPoints, vertices, dictFemElement2DThickness, ref point3, index, tuple, isBottomAnchor))
							{
								IAnalysisElemBase usedElement = usedPoint.Item3;
								IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> nodes2D = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
								IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> reinforcementNodes2D = reinforcement2DValues != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;
								int result2DIndex = dictElement2Result2DIndex[usedElement];
								foreach (ResultElement2DReader.ResultType resultType in result2DValues.Keys)
								{
									// A node result is matched by node index; FirstOrDefault
									// yields null when the element has no such node.
									nodes2D.Add(resultType, Enumerable.FirstOrDefault<ResultElement2DNode>(result2DValues[resultType][result2DIndex].Nodes, node => node.Index == usedPoint.Item1));
									if (reinforcement2DValues != null)
										reinforcementNodes2D.Add(resultType, Enumerable.FirstOrDefault<ResultElement2DNode>(reinforcement2DValues[resultType][result2DIndex].Nodes, node => node.Index == usedPoint.Item1));
								}
								MemberPart2D memberPart = Enumerable.FirstOrDefault<MemberPart2D>(Enumerable.OfType<MemberPart2D>(model.Member.Parts), part => part == usedElement.Owner);
								// The owning wall part is initialized before it is passed to
								// Calculate.
								memberPart.Initialize();
								IDictionary<string, double> variables = new Dictionary<string, double>();
								// Named variables are read from the mesh for this bar and element
								// pair. The fixed-key entries set after this overwrite any of the
								// same name.
								foreach (string name in checkValue.VariableNames)
									variables[name] = drdResult.Mesh.GetResultValue(resultElement1D1.Element, usedElement, name);
								double alignment = dictAligmentValue[resultElement1D1.Element.Id];
								variables[ResourceStringTable.ReadString(9634)] = alignment;
								variables[ResourceStringTable.ReadString(9653)] = model.Settings.Thickness;
								variables[ResourceStringTable.ReadString(9666)] = model.Settings.HasTopReinforcement ? 1 : 0;
								variables[ResourceStringTable.ReadString(9689)] = model.Settings.HasBottomReinforcement ? 1 : 0;
								// A bar with wall limits gets both limit entries plus a flag entry
								// set to 1. Otherwise both limit entries take the point value, and
								// the flag key is absent because variables is rebuilt for every
								// point.
								if (wallLimits.ContainsKey(resultElement1D1.Element))
								{
									variables[ResourceStringTable.ReadString(9710)] = wallLimits[resultElement1D1.Element].Item1;
									variables[ResourceStringTable.ReadString(9723)] = wallLimits[resultElement1D1.Element].Item2;
									variables[ResourceStringTable.ReadString(9740)] = 1.0;
								}
								else
								{
									variables[ResourceStringTable.ReadString(9710)] = usedPoint.Item4;
									variables[ResourceStringTable.ReadString(9723)] = usedPoint.Item4;
								}
								double value = checkValue.Calculate(positions1D, nodes2D, reinforcementPositions1D, reinforcementNodes2D, dataByType, memberPart, reinforcement2D3, model, calculCase, variables);
								// One computed value updates the minimum and maximum under every
								// limit name.
								foreach (KeyValuePair<string, double> limit in limits)
									UpdateMinMax(minValues, maxValues, limit.Key, value, checkValue, limit.Value, reinforcementId, positionX, reinforcement2D3, resultElement1D1.Element.Id, positionIndex);
								double alignmentLimit;
								// If this parameter is present and not zero, a crack-width issue
								// is raised on the bar's model group when its steel diagram is
								// user-defined or lacks tension stiffening.
								if (checkValue.Parameters.TryGetValue(ResourceStringTable.ReadString(10063), out alignmentLimit))
								{
									if (alignmentLimit.IsNotZero(1e-09))
									{
										ModelBase group = Enumerable.FirstOrDefault<Model2DGroup>(model.Member.Model2DGroups, g => g.Reinforcement == reinforcement2D3);
										if (group != null)
										{
											MaterialDiagramReinfSteelSLS diagram = Enumerable.FirstOrDefault<MaterialDiagramReinfSteelSLS>(Enumerable.OfType<MaterialDiagramReinfSteelSLS>(model.Materials), m => m == reinforcement2D3.Material);
											if (diagram != null && diagram.IsUserDiagram)
												drdResult.Issues.AddIssue(typeof(IssueCrackWidthCanNotBeComputedUserDiagram), group);
											else if (diagram != null && !diagram.HasTensionStiffening)
												drdResult.Issues.AddIssue(typeof(IssueCrackWidthCanNotBeComputedTensionStiffening), group);
										}
									}
								}
							}
						}
					}
				}
				IDictionary<string, IDictionary<int, IList<CheckMinMaxValue1D>>> elementValues2D;
				// elementValues is shared state keyed by checkValue. Clearing a reused entry makes
				// a rerun replace earlier results instead of appending to them.
				if (elementValues.TryGetValue(checkValue, out elementValues2D))
				{
					elementValues2D.Clear();
				}
				else
				{
					elementValues2D = new Dictionary<string, IDictionary<int, IList<CheckMinMaxValue1D>>>();
					elementValues.Add(checkValue, elementValues2D);
				}
				foreach (KeyValuePair<string, double> keyValuePair in limits)
				{
					IDictionary<int, IList<CheckMinMaxValue1D>> values;
					if (elementValues2D.TryGetValue(keyValuePair.Key, out values))
					{
						values.Clear();
					}
					else
					{
						values = new Dictionary<int, IList<CheckMinMaxValue1D>>();
						elementValues2D.Add(keyValuePair.Key, values);
					}
					// Only reinforcements in allReinforcements that have both a minimum and a
					// maximum get a list. When the two are the same object, one entry marked
					// MinMax is stored; otherwise the list holds the minimum, then the maximum.
					if (minValues.ContainsKey(keyValuePair.Key) && maxValues.ContainsKey(keyValuePair.Key))
					{
						IDictionary<int, CheckMinMaxValue1D> list1 = minValues[keyValuePair.Key];
						IDictionary<int, CheckMinMaxValue1D> list2 = maxValues[keyValuePair.Key];
						foreach (IReinforcement2D reinforcement2D in allReinforcements)
						{
							int id = reinforcement2D.Id;
							if (list1.ContainsKey(id) && list2.ContainsKey(id))
							{
								if (ReferenceEquals(list1[id], list2[id]))
								{
									list1[id].AddToOverview(MinMax.MinMax);
									values[id] = new List<CheckMinMaxValue1D>()
									{
										list1[id]
									};
								}
								else
									values[id] = new List<CheckMinMaxValue1D>()
									{
										list1[id],
										list2[id]
									};
							}
						}
					}
				}
				// Geometry issues are merged only after all check issues have been added, and then
				// the issue set is updated.
				drdResult.Issues.Merge(drdResult.GeometryIssues);
				drdResult.UpdateIssues();
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
