/*
 * Builds the data for the SLS deflection check graph or tooltip at point (x, y) of a 2D model. It
 * takes the SLS result drawn for the extreme combination. If there is none, it computes one for
 * the first calc case that is also available for the selected table. It then picks a unit
 * converter plus a result name and a label from the drawing setup, and reads node results at the
 * nearest node of the element under the point. When the check needs it, it also reads the
 * long-term increment separately. A DeflectionCheckValueNode evaluates each increment, giving one
 * tooltip value or chart values ordered by increment, or null when any prerequisite is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;

using CI.Geometry3D;
using CI.Geometry2D;

using CI.ServiceTypes;

using CI.SceneDrw2D;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Check;

using SVector = System.Windows.Vector;
using DRDesign = SyneLin.DRDesign;
using Graph = SyneLin.DRDesignPresenter.Graph;

using CI.CommonUI;
using CI.CommonUI.VelsadexAdapter;

using DRDModeler.Data;

namespace DRDModeler.DRDPlugIn
{
public partial class DRDEditorItem
{

	/// <summary>
	/// Returns Result Data used for SLS deflection check and only tootlip or graph
	/// </summary>
	/// <returns>ResultData for displaying  graph or tooltip</returns>
	Graph.ResultBaseData GetResultDataCheckDeflection(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
							   CheckResultsData checkResultsData, double x, double y, bool tooltip)
	{
		// The as-cast gives null when the drawing result is not an SLS result, which sends control
		// into the fallback branch below.
		DRDResultSLS dRDResult = GetDRDResultForDrawing(model2D, dRDDrawingSetup, DRDesign.CombinationType.Extreme) as DRDResultSLS;
		if (dRDResult == null || !dRDResult.HasResult)
		{
			//get calculated result - because we choosing result grid by look at actual input -> but deflection is always calculated for ULS -> so there is not result for SLS
			var availableCalcCases = GetAvailableCalcCase(dRDDrawingSetup.SelectedTable);
			var calcCases = GetCalcCases(dRDDrawingSetup);
			if (availableCalcCases != null && calcCases != null)
			{
				// The dictionary is copied before calcCases is replaced, so that only entries
				// whose key is in the available set survive; for example calc cases {1,2,3} with
				// available {2} leave only {2}.
				Dictionary<int, DRDesign.IDRCalcCase> availCalcCases = new Dictionary<int, DRDesign.IDRCalcCase>(calcCases);
				calcCases = new Dictionary<int, DRDesign.IDRCalcCase>();
				foreach (var key in availCalcCases.Where(it => availableCalcCases.Contains(it.Key)))
				{
					calcCases.Add(key.Key, key.Value);
				}
			}
			// No usable calc case remains, so there is nothing to compute a result for.
			if (calcCases == null || calcCases.Count == 0)
			{
				return null;
			}

			//result for first model- because slendernes and second order effect can be elements specific, but diagram calculation is for model
			CheckDispatcher dsp = new CheckDispatcher(() => model2D, DataWs, DRDesignSetup);
			// Only the first enumerated calc case is computed, through a fresh CheckDispatcher
			// over this model; a non-SLS or null result ends the method with null.
			dRDResult = dsp.GetDRDResultForCalcCase(calcCases.First().Value) as DRDResultSLS;
			if (dRDResult == null)
			{
				return null;
			}
		}

		System.Windows.Data.IValueConverter lengthConverter = null;
		DeflectionCheckResultType checkResultType = dRDDrawingSetup.DeflectionCheckResultType;
		DeflectionResultType resultType = DeflectionResultType.Deformed;
		SLSDeflectionType deflectionType = dRDDrawingSetup.SLSDeflectionType;
		CheckMaterialType checkMaterial = CheckMaterialType.NotDefined;

		// CheckMaterialType.NotDefined is passed as the material; when no deflection check is
		// returned, the whole body is skipped and the method ends with null.
		OneCheck oneCheck = GetSLSResultCheck(CheckSLSType.Deflection, checkMaterial);
		if (oneCheck != null)
		{
			CheckDeflectionSetting deflSetting = CheckDispatcher.GetDeflectionSettings(myWsData);
			DRDeflectionLimitData deflLimitData = null;
			if (deflSetting != null)
			{
				// Limit data is built only when deflection settings exist; otherwise the check
				// node gets null limits.
				deflLimitData = new DRDeflectionLimitData(deflSetting.TotalDeflectionCheck, deflSetting.TotalDeflectionLimit, deflSetting.IncrementDeflectionCheck, deflSetting.IncrementDeflectionLimit);
			}
			DeflectionCheckValueNode deflCheckNode = new DeflectionCheckValueNode(oneCheck.CheckName, new SVector(0, 1), deflLimitData);
			string valueName = string.Empty;
			string resultName = null;
			// The long-term model is active by default; only the Immediate branch below switches
			// to the short-term model.
			dRDResult.SetActiveModel(DRDResultModelSLS.ModelType.MT_Longterm);
			if (checkResultType == DeflectionCheckResultType.RatioCheckValue)
			{
				lengthConverter = new CI.Common.UnitConverters.CheckValueConverter();//chart data
																					 //tooltip
				valueName = "uz / uz,lim";
				// Ratio mode returns null unless the deflection check is available and at least
				// one of the total or increment checks is switched on.
				if (!IsDeflectionCheckAvailable() || (!deflSetting.TotalDeflectionCheck && !deflSetting.IncrementDeflectionCheck))
				{
					return null;
				}
				// When the governing check is the increment check, its named value is read and
				// relabelled; otherwise resultName stays null and the value returned by GetValue
				// is used as is.
				string extremeCheckName = GetExtremeCheckDeflectionName(checkResultsData);
				if (extremeCheckName.Equals("deltaucheck"))
				{
					resultName = "deltaucheck";
					valueName = "Δuz / Δuz,lim";
				}

			}
			else
			{ //DeflectionCheckResultType.Deflection
				// Deflection mode maps the SLS deflection type to a result name and a label; with
				// resultType fixed to Deformed here, Total gives "utot" with label "uz", and
				// Increment gives "deltau" with label "Δuz".
				lengthConverter = new CI.Common.UnitConverters.DeflectConverter();

				if (deflectionType == SLSDeflectionType.Total)
				{
					switch (resultType)
					{
						case DeflectionResultType.Ux:
							resultName = "uxtot";
							valueName = "ux";
							break;
						case DeflectionResultType.Uy:
							resultName = "uztot";
							valueName = "uz";
							break;
						default:
							resultName = "utot";
							valueName = "uz";
							break;
					}
				}
				else if (deflectionType == SLSDeflectionType.LongTerm)
				{
					switch (resultType)
					{
						case DeflectionResultType.Ux:
							resultName = "uxlt";
							valueName = "ux,lt";
							break;
						case DeflectionResultType.Uy:
							resultName = "uzlt";
							valueName = "uz,lt";
							break;
						default:
							resultName = "ult";
							valueName = "uz,lt";
							break;
					}
				}
				else if (deflectionType == SLSDeflectionType.Increment)
				{
					switch (resultType)
					{
						case DeflectionResultType.Ux:
							resultName = "deltaux";
							valueName = "Δux";
							break;
						case DeflectionResultType.Uy:
							resultName = "deltauz";
							valueName = "Δuz";
							break;
						default:
							resultName = "deltau";
							valueName = "Δuz";
							break;
					}
				}
				else if (deflectionType == SLSDeflectionType.Immediate)
				{
					switch (resultType)
					{
						case DeflectionResultType.Ux:
							resultName = "uxtot";
							valueName = "ux,st";
							break;
						case DeflectionResultType.Uy:
							resultName = "uztot";
							valueName = "uz,st";
							break;
						default:
							resultName = "utot";
							valueName = "uz,st";
							break;
					}
					// Immediate reuses the total result names but reads them from the short-term
					// model.
					dRDResult.SetActiveModel(DRDResultModelSLS.ModelType.MT_Short);
				}
			}

			// A tooltip asks the dispatcher for the one increment shown; a chart passes -1 so the
			// reads below return nodes for every increment.
			int actualIncrementIndex = tooltip ?
				CheckDispatcher.GetActualIncrementIndexSLS(dRDResult, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(
					dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) :
				-1;

			// For a chart the upper bound is the last increment, so a result with 5 increments
			// gives 4; for a tooltip it equals the shown increment.
			int maxIncrementIndex = tooltip ? actualIncrementIndex : dRDResult.NumberIncrement - 1;
			// If no concrete element lies at the point, the method ends with null.
			ConcreteElement element = dRDResult.ResultMap.GetConcreteElement(x, y);
			if (element != null)
			{
				// Only the node nearest the point is read, so every list of nodes below holds one
				// entry per increment.
				int nearestNodeIndex = dRDResult.ResultMap.GetNearestNode(element, x, y);
				var valueNodes = deflCheckNode.GetValueNodeReaders();
				if (valueNodes == null || valueNodes.Count == 0)
				{
					return null;
				}

				List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>> nodeReaders = new List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>>();
				// Reader entries with null values are dropped and the rest grouped by result type,
				// so each type is read once; e.g. {a:(T1,0), b:(T1,2), c:(T2,1)} becomes
				// [(T1,[(a,0),(b,2)]), (T2,[(c,1)])].
				foreach (var dRGroup in valueNodes.Where((it) => it.Value != null).GroupBy((it2) => it2.Value.Item1))
				{
					IList<Tuple<string, int>> readers = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultNodeReader.ResultType, int>> it in dRGroup)
					{
						readers.Add(Tuple.Create(it.Key, it.Value.Item2));
					}
					Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>> r = Tuple.Create(dRGroup.Key, readers);
					nodeReaders.Add(r);
				}

				var valuePoints = deflCheckNode.GetValuePointReaders();
				if (valuePoints == null || valuePoints.Count == 0)
				{
					return null;
				}

				List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>> pointReaders = new List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>>();
				// Point readers are grouped by result type in the same way as the node readers.
				foreach (var dRGroup in valuePoints.Where((it) => it.Value != null).GroupBy((it2) => it2.Value.Item1))
				{
					IList<Tuple<string, int>> readers = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<ResultPointReader.ResultType, int>> it in dRGroup)
					{
						readers.Add(Tuple.Create(it.Key, it.Value.Item2));
					}
					Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>> r = Tuple.Create(dRGroup.Key, readers);
					pointReaders.Add(r);
				}

				// Now returns list - because we want all three increments - 0 all, 1 longterm so we can compute increment check
				IDictionary<ResultNodeReader.ResultType, List<ResultNode>> allResultNodes = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
				IDictionary<ResultPointReader.ResultType, List<ResultNode>> allResultPoints = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
				IDictionary<ResultNodeReader.ResultType, List<ResultNode>> resultNodes = null;
				IDictionary<ResultPointReader.ResultType, List<ResultNode>> resultPoints = null;
				//must filter by real increment numbers
				int longtermIncIndex = -1; //longterm index where DEFL is caluated, -1 - not determined, not available
				// The long-term increment is the highest increment of the Long subcase, or of
				// ST_Longterm when Long gives none, kept only if it does not pass
				// maxIncrementIndex. E.g. Long increments {1,2} with a maximum of 4 give index 2
				// and separate long-term dictionaries; with a maximum of 2 no separate
				// dictionaries are made.
				if (deflCheckNode.PrepareLongTermResult())
				{
					var subCaseIncInxs = (dRDResult as IDRDResultNonLinear).SubCaseIncrementInxs(SubCaseType.Long);
					if (subCaseIncInxs.Any())
					{
						int subCaseIncMax = subCaseIncInxs.Max();
						if (subCaseIncMax <= maxIncrementIndex)
						{
							longtermIncIndex = subCaseIncMax;
						}
						if (subCaseIncMax < maxIncrementIndex)
						{//maxIncrementIndex is real increment
							resultNodes = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
							resultPoints = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
						}
					}
					if (longtermIncIndex == -1)
					{
						subCaseIncInxs = (dRDResult as IDRDResultNonLinear).SubCaseIncrementInxs(SubCaseType.ST_Longterm);
						if (subCaseIncInxs.Any())
						{
							int subCaseIncMax = subCaseIncInxs.Max();
							if (subCaseIncMax <= maxIncrementIndex)
							{
								longtermIncIndex = subCaseIncMax;
							}
							if (subCaseIncMax < maxIncrementIndex)
							{//maxIncrementIndex is real increment
								resultNodes = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
								resultPoints = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
							}
						}
					}
				}

				List<int> nodeIndexForReading = new List<int>() { nearestNodeIndex };
				List<int> pointIndexForReading = new List<int>();
				foreach (var reader in nodeReaders)
				{
					// Results from all readers of one result type are appended to a single list in
					// allResultNodes.
					var nodes = dRDResult.GetResultNode(reader.Item1, nodeIndexForReading, actualIncrementIndex);
					if (nodes != null)
					{
						List<ResultNode> all;
						if (!allResultNodes.TryGetValue(reader.Item1, out all))
						{
							all = new List<ResultNode>();
							allResultNodes.Add(reader.Item1, all);
						}
						all.AddRange(nodes);
					}
					//only current longterm increment will be used
					if (longtermIncIndex > -1 && longtermIncIndex < maxIncrementIndex)
					{
						// This branch runs only when the long-term index is below the maximum,
						// which is exactly when resultNodes was created above. The filter keeps
						// just the node of that increment even when every increment is read.
						nodes = dRDResult.GetResultNode(reader.Item1, nodeIndexForReading, actualIncrementIndex == -1 ? -1 : longtermIncIndex);
						if (nodes != null)
						{
							List<ResultNode> all;
							if (!resultNodes.TryGetValue(reader.Item1, out all))
							{
								all = new List<ResultNode>();
								resultNodes.Add(reader.Item1, all);
							}
							all.AddRange(nodes.Where(it => it.Increment == longtermIncIndex));
						}
					}

				}

				foreach (var reader in pointReaders)
				{
					// Point results are collected like node results, including the separate
					// long-term read.
					var nodes = dRDResult.GetResultPoint(reader.Item1, pointIndexForReading, actualIncrementIndex);
					if (nodes != null)
					{
						List<ResultNode> readersList;
						if (!allResultPoints.TryGetValue(reader.Item1, out readersList))
						{
							readersList = new List<ResultNode>();
							allResultPoints.Add(reader.Item1, readersList);
						}
						readersList.AddRange(nodes);
						//only current longterm increment will be used
						if (longtermIncIndex > -1 && longtermIncIndex < maxIncrementIndex)
						{
							nodes = dRDResult.GetResultPoint(reader.Item1, pointIndexForReading, actualIncrementIndex == -1 ? -1 : longtermIncIndex);
							if (nodes != null)
							{
								List<ResultNode> readersList2;
								if (!resultPoints.TryGetValue(reader.Item1, out readersList2))
								{
									readersList2 = new List<ResultNode>();
									resultPoints.Add(reader.Item1, readersList2);
								}
								readersList2.AddRange(nodes.Where(it => it.Increment == longtermIncIndex));
							}
						}
					}
				}

				// When the long-term increment is the last one, the full results double as the
				// long-term results, so no second read was needed.
				if (longtermIncIndex == maxIncrementIndex)
				{ //no extra computation is needed
					resultNodes = allResultNodes;
					resultPoints = allResultPoints;
				}

				Dictionary<ResultNode, Tuple<double, double, double>> dataValues = new Dictionary<ResultNode, Tuple<double, double, double>>();
				//calculate deflection and store in data value
				ResultNodeReader.ResultType resultType2 = allResultNodes.Keys.First();
				// Displacement names default to totals and switch to long-term or increment names
				// to match resultName; in ratio mode, a null resultName or "deltaucheck" keeps the
				// totals.
				string uxR = "uxtot";
				string uzR = "uytot";
				if (resultName == "ult")
				{
					uxR = "uxlt";
					uzR = "uylt";
				}
				else if (resultName == "deltau")
				{
					uxR = "deltaux";
					uzR = "deltauy";
				}
				// The analysis group containing the element gives the member part Id, and that
				// part is passed to the check evaluation.
				var part1 = dRDResult.AnalysisModel.MapStructuralElem2D.First((it) => it.Value.Contains(element));
				MemberPart2D part2 = model2D.Member.Parts.OfType<MemberPart2D>().First((it) => it.Id == part1.Key);
				for (int nodeInx = 0; nodeInx < allResultNodes[resultType2].Count; nodeInx++)
				{ //allResultNodes have many increments
					ResultNode node = allResultNodes[resultType2][nodeInx];
					IDictionary<ResultNodeReader.ResultType, ResultNode> nodes = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
					IDictionary<ResultNodeReader.ResultType, ResultNode> nodes2 = null;
					foreach (var key in allResultNodes.Keys)
					{
						nodes.Add(key, allResultNodes[key][nodeInx]);
					}
					// Long-term nodes are paired by index, clamped to the shorter long-term list;
					// with one long-term node and nodeInx 3 the index becomes 0.
					if (deflCheckNode.PrepareLongTermResult() && resultNodes != null)
					{
						nodes2 = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
						foreach (var key in resultNodes.Keys)
						{
							//not the same size!!!!
							var inx = Math.Min(nodeInx, resultNodes[key].Count() - 1);
							nodes2.Add(key, resultNodes[key][inx]);
						}
					}
					// GetValue also fills deflCheckNode.Values. When resultName is set, the named
					// value replaces the returned one, and a missing name gives 0.
					double jumpVal = deflCheckNode.GetValue(nodes, nodes2, part2, model2D, dRDResult.CalcCase);
					//calculate true total for increment and for difference
					if (!string.IsNullOrEmpty(resultName) && !deflCheckNode.Values.TryGetValue(resultName, out jumpVal))
					{
						jumpVal = 0;
					}

					double valueUx;
					if (!deflCheckNode.Values.TryGetValue(uxR, out valueUx))
					{
						valueUx = 0;
					}
					double valueUz;
					if (!deflCheckNode.Values.TryGetValue(uzR, out valueUz))
					{
						valueUz = 0;
					}
					// Each increment's node maps to (shown value, ux, uz).
					dataValues[node] = Tuple.Create(jumpVal, valueUx, valueUz);
				}
				if (dataValues.Count > 0)
				{
					if (tooltip)
					{
						//tooltip - value either total or increment
						var min = dataValues.First();

						//return result data for tooltip
						Graph.ResultTooltipData tooltipData = new Graph.ResultTooltipData(myWsData.HeaderData.DesignCode);
						tooltipData.X = x;
						tooltipData.Z = y;
						tooltipData.Converter = lengthConverter;
						tooltipData.ValueName = valueName;
						// The node's Increment indexes IncrementCoefficients to supply the subcase
						// type and load coefficient shown with the value.
						var inc = dRDResult.IncrementCoefficients.ElementAt(min.Key.Increment);
						tooltipData.Value = new Graph.ChartDataValue()
						{
							SubCaseType = inc.SubCase,
							Coefficient = (double)inc.Coefficient,
							Value = min.Value.Item1
						};
						return tooltipData;
					}
					else
					{
						//return result data for chart display
						Graph.ResultChartData chartData = new Graph.ResultChartData(myWsData.HeaderData.DesignCode);
						chartData.X = x;
						chartData.Z = y;
						chartData.Converter = lengthConverter;
						chartData.ValueName = valueName;
						//use long term increment and chart will be filtered
						chartData.Values = new List<Graph.ChartDataValue>();
						// SelectedIndex marks the shown increment among all chart values.
						chartData.SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(dRDResult, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(
							dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

						// Chart values are added in increment order, each with its subcase and
						// coefficient.
						foreach (var resultVal in dataValues.OrderBy((it) => it.Key.Increment))
						{
							var inc = dRDResult.IncrementCoefficients.ElementAt(resultVal.Key.Increment);
							Graph.ChartDataValue chartVal = new Graph.ChartDataValue()
							{
								SubCaseType = inc.SubCase,
								Coefficient = (double)inc.Coefficient,
								Value = resultVal.Value.Item1
							};
							chartData.Values.Add(chartVal);
						}

						return chartData;
					}
				}
			}
		}
		// Reached when no deflection check exists, no element lies at the point, or no values were
		// computed.
		return null;
	}

}
}
