/*
 * Evaluates a tendon crack-width/decompression check at a picked drawing point (x, y) and returns
 * either tooltip data for one increment or chart data over increments. The SLS nonlinear result
 * supplies the tendon element under the point, the 1D tendon results and the 2D wall results, both
 * for the chosen increment and for a long-term increment picked from Longterm, Dead or Prestress
 * sub-cases. Wall element nodes are indexed by coordinate so each tendon segment can find the
 * nodes inside a box around it. The check is evaluated at each of those nodes and the maximum is
 * written back into the tendon result. The method returns null when there is no SLS result, no
 * tendon at the point, no crack-width check or no evaluated rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using AnalysisModel;
using CI;
using CI.Common.UnitConverters;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;

using Point = System.Windows.Point;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
	{
		private ResultBaseData GetResultDataDecompression(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
		{
			DRDResultSLS drdresultSLS;

			// Reads the SLS result for the current drawing setup; anything that is not a
			// DRDResultSLS becomes null and ends the method with null.
			drdresultSLS = this.GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS, null) as DRDResultSLS;
			if (drdresultSLS != null && drdresultSLS.HasResult)
			{
				IFemElement1D element = drdresultSLS.ResultMap.GetTendonElement(x, y);
				if (element != null)
				{
					// Takes the extreme crack-width tendon result for the selected decompression
					// result type and makes its model active, so ActiveModel.Model below refers to
					// that model.
					CrackWidthTendonCheckResData cwc = this.GetCrackWidthTendonExtremeResult(checkResultsData, dRDDrawingSetup.DecompressionCheckResultType, -1, out string ModelTypeStr);
					drdresultSLS.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(cwc.ModelType));

					OneCheck oneCheck = GetSLSResultCheck(CheckSLSType.CrackWidth);
					// The check object is only created when a crack-width SLS check exists; it is
					// used only inside the oneCheck != null block.
					SyneLin.DRDesignCalculator.Check.CheckValue1D2 checkValue1D2 = oneCheck != null ? new SyneLin.DRDesignCalculator.Check.CrackCheckValueTnd1D(oneCheck.CheckName, drdresultSLS.ActiveModel.Model, 0.0, 0.0, DRDesignSetup.DisableDecompressionCheck) : null;
					// For a tooltip, indexMax2 is the increment actually shown; otherwise it is -1
					// and is passed to the result readers as is.
					int indexMax2 = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(drdresultSLS, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) : -1;
					// For a chart, indexMax is the last increment, e.g. NumberIncrement 10 gives
					// 9.
					int indexMax = tooltip ? indexMax2 : drdresultSLS.NumberIncrement - 1;

					if (oneCheck != null)
					{
						int indexLongTerm = -1;

						Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> list1D_inc = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
						Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> list1D_inc_LongTerm = null;
						Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> list2D_inc = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
						Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> list2D_inc_LongTerm = null;

						// Picks the long-term increment as the highest Longterm sub-case increment
						// not after indexMax, e.g. Longterm increments {2,3,4} with indexMax 9
						// give 4; with indexMax 3 it stays -1 and the Dead, then Prestress
						// sub-cases are tried.
						IEnumerable<int> subCasesInIncrements = ((IDRDResultNonLinear)drdresultSLS).SubCaseIncrementInxs(SubCaseType.Longterm);
						if (subCasesInIncrements.Any())
						{
							int indexMax1Temp = subCasesInIncrements.Max();
							if (indexMax1Temp <= indexMax)
							{
								indexLongTerm = indexMax1Temp;
							}
						}

						if (indexLongTerm == -1)
						{
							subCasesInIncrements = ((IDRDResultNonLinear)drdresultSLS).SubCaseIncrementInxs(SubCaseType.Dead);
							if (subCasesInIncrements.Any())
							{
								int indexMax1Temp = subCasesInIncrements.Max();
								if (indexMax1Temp <= indexMax)
								{
									indexLongTerm = indexMax1Temp;
								}
							}
						}
						if (indexLongTerm == -1)
						{
							subCasesInIncrements = ((IDRDResultNonLinear)drdresultSLS).SubCaseIncrementInxs(SubCaseType.Prestress);
							if (subCasesInIncrements.Any())
							{
								int indexMax1Temp = subCasesInIncrements.Max();
								if (indexMax1Temp <= indexMax)
								{
									indexLongTerm = indexMax1Temp;
								}
							}
						}

						// Repeats the bound check against whichever sub-case list was read last,
						// leaving indexLongTerm at its highest increment when that does not exceed
						// indexMax.
						if (indexLongTerm != -1 && subCasesInIncrements.Any())
						{
							int indexMax1Temp = subCasesInIncrements.Max();
							if (indexMax1Temp <= indexMax)
							{
								indexLongTerm = indexMax1Temp;
							}
						}

						// Groups the check's 1D result-case map by result type and drops null
						// entries, e.g. {a:(T1,0), b:(T1,1), c:(T2,0)} becomes
						// [(T1,[(a,0),(b,1)]), (T2,[(c,0)])]; only the result type of each group
						// is read below.
						IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> readerIdGroup1 = checkValue1D2.ResLCs;
						List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> group1 = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
						foreach (var items in readerIdGroup1.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
						{
							IList<Tuple<string, int>> reader1 = new List<Tuple<string, int>>();
							foreach (var it in items)
							{
								reader1.Add(Tuple.Create(it.Key, it.Value.Item2));
							}
							Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> readerGroup1Temp = Tuple.Create(items.Key, reader1);
							group1.Add(readerGroup1Temp);
						}
						// Finds the structural element whose FEM elements include the picked one;
						// First throws if none matches, and the tendon with that id supplies the
						// diameter and the bar passed to the check.
						KeyValuePair<int, IList<IFemElement1D>> reinf1 = drdresultSLS.AnalysisModel.MapStructuralElem1D.First(it => it.Value.Contains(element));

						ITendon2D reference2 = model2D.Member.AllTendons.First(it => it.Id == reinf1.Key);

						foreach (var item2 in group1)
						{
							// Collects the current-increment results of the picked tendon element
							// for each result type.
							IEnumerable<ResultElement1DBase> res1 = drdresultSLS.GetResult1D(item2.Item1, element.ID, indexMax2);
							if (res1 != null)
							{
								List<ResultElement1D> list1Temp;
								if (!list1D_inc.TryGetValue(item2.Item1, out list1Temp))
								{
									list1Temp = new List<ResultElement1D>();
									list1D_inc.Add(item2.Item1, list1Temp);
								}
								foreach (ResultElement1D resUnit in res1.OfType<ResultElement1D>())
								{
									list1Temp.Add(resUnit);
								}
							}

							// Long-term results are read only when the long-term increment lies
							// strictly before indexMax, and rows after it are dropped, so these
							// lists can be shorter than the current ones.
							if (indexLongTerm > -1 && indexLongTerm < indexMax)
							{
								// In chart mode indexMax2 is -1, so -1 is passed here as well and
								// the Increment filter below does the trimming.
								res1 = drdresultSLS.GetResult1D(item2.Item1, element.ID, indexMax2 == -1 ? -1 : indexLongTerm);
								if (res1 != null)
								{
									if (list1D_inc_LongTerm == null)
									{
										list1D_inc_LongTerm = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
									}
									List<ResultElement1D> list1Temp;
									if (!list1D_inc_LongTerm.TryGetValue(item2.Item1, out list1Temp))
									{
										list1Temp = new List<ResultElement1D>();
										list1D_inc_LongTerm.Add(item2.Item1, list1Temp);
									}
									foreach (ResultElement1D resUnit in res1.OfType<ResultElement1D>().Where(it => it.Increment <= indexLongTerm))
									{
										list1Temp.Add(resUnit);
									}
								}
							}
						}

						IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> readerIdGroup2 = checkValue1D2.ResLCs2D;
						List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> group2 = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
						foreach (var items in readerIdGroup2.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
						{
							IList<Tuple<string, int>> reader2 = new List<Tuple<string, int>>();
							foreach (var it in items)
							{
								reader2.Add(Tuple.Create(it.Key, it.Value.Item2));
							}
							Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> readerGroup2Temp = Tuple.Create(items.Key, reader2);
							group2.Add(readerGroup2Temp);
						}

						// Reads the 2D results of every Wall2D part for each result type in the
						// same way, current and long-term.
						foreach (SyneLin.DRDesign.Wall2D part in model2D.Member.Parts.OfType<SyneLin.DRDesign.Wall2D>())
						{
							foreach (var item2 in group2)
							{
								IEnumerable<ResultElement2D> res2 = drdresultSLS.GetResult2D(item2.Item1, part, indexMax2);
								if (res2 != null)
								{
									List<ResultElement2D> list2Temp;
									if (!list2D_inc.TryGetValue(item2.Item1, out list2Temp))
									{
										list2Temp = new List<ResultElement2D>();
										list2D_inc.Add(item2.Item1, list2Temp);
									}
									list2Temp.AddRange(res2);
								}

								if (indexLongTerm > -1 && indexLongTerm < indexMax)
								{
									res2 = drdresultSLS.GetResult2D(item2.Item1, part, indexMax2 == -1 ? -1 : indexLongTerm);
									if (res2 != null)
									{
										if (list2D_inc_LongTerm == null)
										{
											list2D_inc_LongTerm = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
										}
										List<ResultElement2D> list2Temp;
										if (!list2D_inc_LongTerm.TryGetValue(item2.Item1, out list2Temp))
										{
											list2Temp = new List<ResultElement2D>();
											list2D_inc_LongTerm.Add(item2.Item1, list2Temp);
										}
										list2Temp.AddRange(res2.Where(it => it.Increment <= indexLongTerm));
									}

								}
							}
						}
						// When the long-term increment is the last one, the long-term dictionaries
						// are the same objects as the current ones.
						if (indexLongTerm == indexMax)
						{
							list1D_inc_LongTerm = list1D_inc;
							list2D_inc_LongTerm = list2D_inc;
						}

						List<CI.Geometry2D.IRegion2D> list = new List<CI.Geometry2D.IRegion2D>();

						foreach (SyneLin.DRDesign.Wall2D part in model2D.Member.Parts.OfType<SyneLin.DRDesign.Wall2D>())
						{
							list.Add(part.Geometry);
						}

						// Two coordinate lookups: mapped grid nodes by key and mesh vertices by
						// ID; both are keyed lookups that throw on a missing id.
						Dictionary<int, Point> map = drdresultSLS.AnalysisModel.MapedNodes.ToDictionary(it => it.Key, it => new Point(it.Value.X, it.Value.Y));
						Dictionary<int, Point> verticesMap = drdresultSLS.AnalysisModel.Vertices.ToDictionary(it => it.ID, it => new Point(it.X, it.Y));

						double elSize = drdresultSLS.AnalysisModel.MeshSetupData.ElementSize;

						list.RegionsOutline();

						IDRCalcCase loadCase = ((IDRDResultNonLinear)drdresultSLS).CalcCase;

						checkValue1D2.GetExtremeValues();    //Extremes

						// The first pair of lists holds (grid node id, coordinate) for nodes of
						// wall elements, the second pair the same for polygon element vertices;
						// each id enters once, guarded by the TryGetValue on the linked-element
						// dictionaries.
						List<Tuple<int, double>> nodeXAnalysisModel = new List<Tuple<int, double>>();
						List<Tuple<int, double>> nodeYAnalysisModel = new List<Tuple<int, double>>();

						List<Tuple<int, double>> nodeXAnalysisModel2 = new List<Tuple<int, double>>();
						List<Tuple<int, double>> nodeYAnalysisModel2 = new List<Tuple<int, double>>();

						Dictionary<int, IList<IAnalysisElemBase>> nodeIdAnalysisModelLinkByX = new Dictionary<int, IList<IAnalysisElemBase>>();
						Dictionary<int, IList<IAnalysisElemBase>> nodeIdAnalysisModelLinkByY = new Dictionary<int, IList<IAnalysisElemBase>>();

						// Maps FEM elements to part ids; only elements whose part is a Wall2D are
						// indexed.
						var partsMap = CheckValue2DTools.GetPartsMap(drdresultSLS);

						foreach (var el in drdresultSLS.AnalysisModel.FemElements2D)
						{
							if (partsMap.ContainsKey(el) && model2D.Member.Parts.FirstOrDefault(it => it.ID == partsMap[el]) is SyneLin.DRDesign.Wall2D)
							{
								// Quad elements contribute four nodes, triangles three, each
								// linked back to every element that uses it.
								for (int i = 0; i < (el.IsQuad4 ? 4 : 3); i++)
								{
									int key = el.GetIdNodeInOrder(i);
									IList<IAnalysisElemBase> list1Temp_local;
									if (!nodeIdAnalysisModelLinkByX.TryGetValue(key, out list1Temp_local))
									{
										list1Temp_local = new List<IAnalysisElemBase>();
										nodeIdAnalysisModelLinkByX.Add(key, list1Temp_local);

										Point site2 = map[key];
										nodeXAnalysisModel.Add(Tuple.Create(key, site2.X));
										nodeYAnalysisModel.Add(Tuple.Create(key, site2.Y));
									}
									list1Temp_local.Add(el);
								}
							}
						}

						// Polygon elements contribute their single grid node to the first set and
						// each of their vertices to the second set.
						foreach (var el in drdresultSLS.AnalysisModel.FemElements2DPoly)
						{
							if (partsMap.ContainsKey(el) && model2D.Member.Parts.FirstOrDefault(it => it.ID == partsMap[el]) is SyneLin.DRDesign.Wall2D)
							{
								int key = el.IdGridNode;
								IList<IAnalysisElemBase> list1Temp_local;
								if (!nodeIdAnalysisModelLinkByX.TryGetValue(key, out list1Temp_local))
								{
									list1Temp_local = new List<IAnalysisElemBase>();
									nodeIdAnalysisModelLinkByX.Add(key, list1Temp_local);

									Point site2 = map[key];
									nodeXAnalysisModel.Add(Tuple.Create(key, site2.X));
									nodeYAnalysisModel.Add(Tuple.Create(key, site2.Y));
								}
								list1Temp_local.Add(el);


								foreach (var keyVert in el.Vertices)
								{
									IList<IAnalysisElemBase> list2Temp_local;

									if (!nodeIdAnalysisModelLinkByY.TryGetValue(keyVert, out list2Temp_local))
									{
										list2Temp_local = new List<IAnalysisElemBase>();
										nodeIdAnalysisModelLinkByY.Add(keyVert, list2Temp_local);

										Point site2 = verticesMap[keyVert];
										nodeXAnalysisModel2.Add(Tuple.Create(keyVert, site2.X));
										nodeYAnalysisModel2.Add(Tuple.Create(keyVert, site2.Y));
									}
									list2Temp_local.Add(el);
								}
							}
						}


						// Each list is sorted by its coordinate, the order in which
						// FindEdgeIndexes receives it when searching for the node range inside a
						// box.
						nodeXAnalysisModel = nodeXAnalysisModel.OrderBy(it => it.Item2).ToList();
						nodeYAnalysisModel = nodeYAnalysisModel.OrderBy(it => it.Item2).ToList();

						nodeXAnalysisModel2 = nodeXAnalysisModel2.OrderBy(it => it.Item2).ToList();
						nodeYAnalysisModel2 = nodeYAnalysisModel2.OrderBy(it => it.Item2).ToList();

						Dictionary<int, IList<Point>> lintPoints = new Dictionary<int, IList<Point>>();

						// Both this dictionary and lintPoints are created once and passed to
						// GetClosestNodes for every tendon row, so state carries over between
						// rows.
						Dictionary<IFemElement2D, double> remaningtFromLastWalk = new Dictionary<IFemElement2D, double>();

						// Both dictionaries must hold at least one result type; Keys.First throws
						// on an empty dictionary.
						ResultElement1DReader.ResultType resultTypeKey = list1D_inc.Keys.First();
						ResultElement2DReader.ResultType resultType2DKey = list2D_inc.Keys.First();

						// Indexes the 2D results of the first result type by element and
						// increment, e.g. element E with increments 0 and 1 at list positions 5
						// and 6 gives {E: {0:5, 1:6}}; the same positions are then used for every
						// result type, and a repeated increment for one element would throw in
						// Add.
						Dictionary<IAnalysisElemBase, IDictionary<int, int>> dict1 = new Dictionary<IAnalysisElemBase, IDictionary<int, int>>();
						for (int i = 0; i < list2D_inc[resultType2DKey].Count; i++)
						{
							IDictionary<int, int> val;
							if (!dict1.TryGetValue(list2D_inc[resultType2DKey][i].Element2D, out val))
							{
								val = new Dictionary<int, int>();
								dict1.Add(list2D_inc[resultType2DKey][i].Element2D, val);
							}
							val.Add(list2D_inc[resultType2DKey][i].Increment, i);
						}

						Dictionary<IAnalysisElemBase, IDictionary<int, int>> dict2 = new Dictionary<IAnalysisElemBase, IDictionary<int, int>>();
						// The long-term index aliases the current one when the long-term increment
						// is the last; otherwise it is built from the long-term 2D list when one
						// exists.
						if (indexLongTerm == indexMax)
						{
							dict2 = dict1;
						}
						else if (list2D_inc_LongTerm != null)
						{
							for (int i = 0; i < list2D_inc_LongTerm[resultType2DKey].Count; i++)
							{
								IDictionary<int, int> val;
								if (!dict2.TryGetValue(list2D_inc_LongTerm[resultType2DKey][i].Element2D, out val))
								{
									val = new Dictionary<int, int>();
									dict2.Add(list2D_inc_LongTerm[resultType2DKey][i].Element2D, val);
								}
								val.Add(list2D_inc_LongTerm[resultType2DKey][i].Increment, i);
							}
						}

						List<Tuple<IBaseBar2D, ResultElement1D>> tetaerList = new List<Tuple<IBaseBar2D, ResultElement1D>>();

						// Each row is one result of the tendon element at one increment; its begin
						// and end nodes give the segment vector, its unit direction and a unit
						// normal.
						for (int i = 0; i < list1D_inc[resultTypeKey].Count; i++)
						{
							ResultElement1D resUnitBase = list1D_inc[resultTypeKey][i];
							Point tendonNode1 = map[resUnitBase.Element1D.IdBeginNode];
							Point tendonNode2 = map[resUnitBase.Element1D.IdEndNode];

							Vector v = tendonNode2 - tendonNode1;
							Vector direction = v;
							direction.Normalize();

							Point middle = tendonNode1 + v / 2;
							Vector normal = -v.Perpendicular();
							normal.Normalize();

							Rect rect = new Rect(tendonNode1, tendonNode2);
							// Embedment depth is 7.5 bar diameters, e.g. a diameter of 0.016 gives
							// 0.12, placed as a single zone at relative position 0.5 with offsets
							// of plus and minus that depth.
							double depth = ((IBaseBar)reference2).Diameter * 15 / 2;
							IList<IEmbedmentZone> zones = new List<IEmbedmentZone>()
							{
								new EmbedmentZone(0.5, depth, - depth)
							};

							Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> tendonNodes = Tuple.Create(Tuple.Create(tendonNode1, v), zones);

							// Grows the box around the segment: one element size behind the start,
							// past the end by one element size for the last zone, and sideways by
							// each zone offset plus one element size; e.g. a segment from (0,0) to
							// (1,0) with element size 0.1 and offsets ±0.12 gives a box spanning
							// about x −0.1 to 1.1 and y −0.22 to 0.22.
							for (int j = 0; j < zones.Count; j++)
							{
								if (j == 0)
								{
									Point pt1 = tendonNode1 - direction * elSize;
									Point pt2 = pt1 + normal * (zones[j].ZPlus + elSize);
									rect.Union(pt2);
									pt2 = pt1 + normal * (zones[j].ZMinus - elSize);
									rect.Union(pt2);
								}

								double relDist = 1;
								if (j < zones.Count - 1)
								{
									relDist = (zones[j].Position + zones[j + 1].Position) / 2;
								}
								Point site = tendonNode1 + v * relDist;
								if (j == zones.Count - 1)
								{
									site = site + direction * elSize;
								}
								Point pt05 = site + normal * (zones[j].ZPlus + elSize);
								rect.Union(pt05);
								pt05 = site + normal * (zones[j].ZMinus - elSize);
								rect.Union(pt05);
							}

							int idxBeginX = -1;
							int idxEndX = -1;
							int idxBeginY = -1;
							int idxEndY = -1;


							IList<int> lines = null;
							// Both the x and the y range must be found in the grid-node lists
							// before CrossList combines them into the node set for this box;
							// otherwise lines stays null.
							if (CheckValue1DTools.FindEdgeIndexes(nodeXAnalysisModel, rect.TopLeft.X, rect.TopRight.X, ref idxBeginX, ref idxEndX)
								&& CheckValue1DTools.FindEdgeIndexes(nodeYAnalysisModel, rect.TopLeft.Y, rect.BottomLeft.Y, ref idxBeginY, ref idxEndY))
							{
								lines = CheckValue1DTools.CrossList(nodeXAnalysisModel, idxBeginX, idxEndX, nodeYAnalysisModel, idxBeginY, idxEndY);
							}

							// Indexes are reset so the search on the vertex lists starts fresh.
							idxBeginX = -1;
							idxEndX = -1;
							idxBeginY = -1;
							idxEndY = -1;

							IList<int> lines2 = null;
							if (CheckValue1DTools.FindEdgeIndexes(nodeXAnalysisModel2, rect.TopLeft.X, rect.TopRight.X, ref idxBeginX, ref idxEndX)
								&& CheckValue1DTools.FindEdgeIndexes(nodeYAnalysisModel2, rect.TopLeft.Y, rect.BottomLeft.Y, ref idxBeginY, ref idxEndY))
							{
								lines2 = CheckValue1DTools.CrossList(nodeXAnalysisModel2, idxBeginX, idxEndX, nodeYAnalysisModel2, idxBeginY, idxEndY);
							}

							double maxValue = double.NaN;

							int resPos_1 = 0;

							// When neither node set is found, the row's first value is set to NaN
							// and the row is left out of tetaerList.
							if (lines == null && lines2 == null)
							{
								list1D_inc[resultTypeKey][i].ResultPosition[resPos_1].SetValue(0, (float)maxValue);
							}
							else
							{
								Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resPos1 = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
								Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> resPos2 = list1D_inc_LongTerm != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;

								foreach (ResultElement1DReader.ResultType rd in list1D_inc.Keys)
								{
									resPos1.Add(rd, list1D_inc[rd][i].ResultPosition[resPos_1]);
									if (resPos2 != null)
									{
										// The index is clamped because the long-term list can be
										// shorter, e.g. row 7 with five long-term rows reads row
										// 4.
										int index = Math.Min(i, list1D_inc_LongTerm[rd].Count - 1);
										resPos2.Add(rd, list1D_inc_LongTerm[rd][index].ResultPosition[resPos_1]);
									}
								}

								GetPosition(drdresultSLS, resUnitBase.Element1D.ID, list1D_inc[resultTypeKey][i].ResultPosition[resPos_1].Position);
								// Each tuple gives the node position matched against the result
								// nodes (Item1), the wall element (Item3) and a value passed to
								// the check as both thetar and thetarlt (Item4); middle is passed
								// by reference.
								foreach (Tuple<int, bool, IAnalysisElemBase, double> node in CheckValue2DTools.GetClosestNodes(lintPoints, lines, lines2, drdresultSLS, nodeIdAnalysisModelLinkByX, nodeIdAnalysisModelLinkByY, map, verticesMap, remaningtFromLastWalk, ref middle, indexMax2, tendonNodes, elSize))
								{
									IAnalysisElemBase fem2D = node.Item3;

									Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> res211 = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
									Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> res212 = list2D_inc_LongTerm != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;


									foreach (ResultElement2DReader.ResultType rd in list2D_inc.Keys)
									{
										// Requires a 2D result for this element at the tendon
										// row's increment, otherwise the lookup throws; the
										// long-term lookup uses the increment capped at
										// indexLongTerm.
										int val = dict1[fem2D][resUnitBase.Increment];
										res211.Add(rd, list2D_inc[rd][val].ResultNodes.FirstOrDefault((ResultElement2DNode itBase) => itBase.Position == node.Item1));
										if (res212 != null)
										{
											val = dict2[fem2D][Math.Min(resUnitBase.Increment, indexLongTerm)];
											res212.Add(rd, list2D_inc_LongTerm[rd][val].ResultNodes.FirstOrDefault((ResultElement2DNode itBase) => itBase.Position == node.Item1));
										}
									}

									// The member part is the one whose outline contains the
									// element centroid, or null when none does.
									SyneLin.DRDesign.MemberPart2D prt = model2D.Member.Parts.OfType<SyneLin.DRDesign.MemberPart2D>()
										.FirstOrDefault(k => k.Geometry.OutlinePolygon.ContainsPoint(fem2D.Centroid.X, fem2D.Centroid.Y, false));

									Dictionary<string, double> commonValues = new Dictionary<string, double>();
									foreach (string key in checkValue1D2.VariableNames)
									{
										commonValues.Add(key, CommonTools.GetCommonValue(drdresultSLS.AnalysisModel, resUnitBase.Element1D, fem2D, key));
									}
									commonValues.Add("thetar", node.Item4);
									commonValues.Add("thetarlt", node.Item4);

									double value = checkValue1D2.Calculate(resPos1, res211, resPos2, res212, null, prt, (IBaseBar2D)reference2, model2D,
										loadCase, commonValues);

									// For the strain result type the reported value is the check's
									// "value" entry instead of the return value, and 0 when that
									// entry is missing.
									if (dRDDrawingSetup.DecompressionCheckResultType == DecompressionCheckResultType.Strain && !checkValue1D2.Values.TryGetValue("value", out value))
									{
										value = 0;
									}

									// NaN results count as 0, so after one node maxValue is never
									// NaN and ends as the largest value over all nodes.
									if (double.IsNaN(value))
									{
										value = 0;
									}

									if (double.IsNaN(maxValue))
									{
										maxValue = value;
									}
									else
									{
										maxValue = Math.Max(value, maxValue);
									}
								}

								// The maximum overwrites the first slot of the row's first result
								// position, and the row is recorded for output.
								list1D_inc[resultTypeKey][i].ResultPosition[resPos_1].SetValue(0, (float)maxValue);
								tetaerList.Add(Tuple.Create(reference2 as IBaseBar2D, list1D_inc[resultTypeKey][i]));

							}
						}

						// Rows without nodes were skipped above, so when no row was evaluated the
						// method falls through to null.
						if (tetaerList.Count > 0)
						{
							IValueConverter converterTet = null;
							string converterNameTet = string.Empty;
							// Only the strain result type gets a converter and a label; other
							// types keep a null converter and an empty name.
							if (dRDDrawingSetup.DecompressionCheckResultType == DecompressionCheckResultType.Strain)
							{
								converterTet = new StrainConverter();
								converterNameTet = "εc";
							}

							if (tooltip)
							{
								// The tooltip shows the first evaluated row; in tooltip mode the
								// rows were read for the shown increment only.
								double rd = tetaerList[0].Item2.ResultPosition[0].GetValue(0);

								ResultTooltipData resD = new ResultTooltipData(myWsData.HeaderData.DesignCode)
								{
									X = x,
									Z = y,
									Converter = converterTet,
									ValueName = converterNameTet,
								};
								// The row's increment is used as a position in
								// IncrementCoefficients to find its sub-case and coefficient.
								IncrementCoefficient ccff = drdresultSLS.IncrementCoefficients.ElementAt(tetaerList[0].Item2.Increment);
								resD.Value = new ChartDataValue()
								{
									SubCaseType = ccff.SubCase,
									Coefficient = ccff.Coefficient,
									Value = rd,
								};
								return resD;
							}
							else
							{
								ResultChartData res = new ResultChartData(myWsData.HeaderData.DesignCode)
								{
									X = x,
									Z = y,
									Converter = converterTet,
									ValueName = converterNameTet,
									Values = new List<ChartDataValue>(),
									SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(drdresultSLS, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType))
								};

								// The chart gets one value per evaluated row in increment order,
								// with the selected index set to the increment shown in the
								// drawing.
								foreach (Tuple<IBaseBar2D, ResultElement1D> itData in tetaerList.OrderBy(it => it.Item2.Increment))
								{
									double rd = itData.Item2.ResultPosition[0].GetValue(0);

									IncrementCoefficient ccff = drdresultSLS.IncrementCoefficients.ElementAt(itData.Item2.Increment);
									ChartDataValue cdst = new ChartDataValue()
									{
										SubCaseType = ccff.SubCase,
										Coefficient = ccff.Coefficient,
										Value = rd,
									};
									res.Values.Add(cdst);
								}

								return res;
							}
						}
					}
				}
			}

			// Reached when no SLS result, tendon element, crack-width check or evaluated row was
			// found.
			return null;
		}
	}
}
