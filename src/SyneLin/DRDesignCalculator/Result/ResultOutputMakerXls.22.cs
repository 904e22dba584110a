/*
 * Writes nonlinear 2D check results to a spreadsheet. WriteResultSheet writes a header row. Then,
 * for each load step, it gathers element results per result type across the given surfaces,
 * evaluates the check node by node and writes one row per node. Rows of different load steps are
 * interleaved, so each step's nodes sit load-step-count rows apart. CopyValueIfPresent fills a
 * cell only from a present, non-NaN value. SumUpToLayer measures length along a 1D element group
 * up to a given element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.ResultsStorage;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;

using ExcelLowLevel = Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		#region Excel Interaction

		private void WriteResultSheet(string groupNameP, IDRDResultNonLinear res,
			ExcelLowLevel.SheetAccessor data, IEnumerable<MemberPart2D> surfaces,
			StressLimitationCheckValue2D sc)
		{
			// Models that are not 2D return before the sheet is even named.
			var m2d = res.DRModel as IDRModel2D;
			if (m2d == null)
			{
				return;
			}

			// The name is set before the check test, so a null check still leaves a named sheet
			// with no rows.
			data.Name = string.IsNullOrEmpty(groupNameP)
				? ExcelLowLevel.ResourceStringTable.ReadString(10275)
				: groupNameP;

			if (sc == null)
				return;

			data.Cells[1, 1].CellText = ExcelLowLevel.ResourceStringTable.ReadString(2754);
			data.Cells[1, 2].CellText = ExcelLowLevel.ResourceStringTable.ReadString(2449);
			data.Cells[1, 3].CellText = ExcelLowLevel.ResourceStringTable.ReadString(2745);
			data.Cells[1, 4].CellText = ExcelLowLevel.ResourceStringTable.ReadString(5836);
			data.Cells[1, 5].CellText = ExcelLowLevel.ResourceStringTable.ReadString(5851);
			data.Cells[1, 6].CellText = ExcelLowLevel.ResourceStringTable.ReadString(5753);
			data.Cells[1, 7].CellText = ExcelLowLevel.ResourceStringTable.ReadString(10310);
			data.Cells[1, 8].CellText = ExcelLowLevel.ResourceStringTable.ReadString(10315);
			data.Cells[1, 9].CellText = ExcelLowLevel.ResourceStringTable.ReadString(10326);

			var posLin = 1;
			// The load step count is also the row stride used when advancing between nodes.
			var posNl = res.LoadStepCount;
			var loadStepNl = res.Loads.ToList();

			var values = sc.ValueForPositions;

			if (values == null || values.Count == 0)
			{
				return;
			}

			// Row 1 holds headers, so step k starts at row k+2. With 3 steps, step 0 writes rows
			// 2, 5, 8… and step 1 writes rows 3, 6, 9….
			int posNlFirst = posLin;
			for (int posLoadCase = 0; posLoadCase < posNl; posLoadCase++)
			{
				double loadValue = loadStepNl[posLoadCase];
				var loadCase = GetSubCaseName(res.GetSubCaseType(posLoadCase));
				posLin = posNlFirst + posLoadCase + 1;

				var positions = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
				// Groups the check's positions by result type (Item1), dropping entries with a
				// null Value, and keeps each key with its Item2.
				var posGroupNlLoadCases = values.Where(v => v.Value != null).GroupBy(v => v.Value.Item1);
				foreach (var posGroupNlLoadCase in posGroupNlLoadCases)
				{
					IList<Tuple<string, int>> lP = new List<Tuple<string, int>>();
					foreach (var posNlLoadCase in posGroupNlLoadCase)
					{
						lP.Add(Tuple.Create(posNlLoadCase.Key, posNlLoadCase.Value.Item2));
					}

					var tP = Tuple.Create<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>(
						posGroupNlLoadCase.Key, lP);
					positions.Add(tP);
				}

				IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> elSw =
					new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
				foreach (var surface in surfaces)
				{
					foreach (var position in positions)
					{
						// Results of every surface are appended in surface order under their
						// result type.
						var els = res.GetResult(position.Item1, surface, posLoadCase);
						if (els != null)
						{
							if (!elSw.TryGetValue(position.Item1, out var lS))
							{
								lS = new List<ResultElement2D>();
								elSw.Add(position.Item1, lS);
							}
							lS.AddRange(els);
						}
					}
				}

				var femModel = res.FemModel;
				// Row order follows the first result type's elements. A step where no surface
				// returned any result writes no rows.
				if (elSw.Count == 0)
					continue;
				// Only result types that returned data appear as keys.
				var firstType = elSw.Keys.First();
				for (int elIndex = 0; elIndex < elSw[firstType].Count; elIndex++)
				{
					var element = elSw[firstType][elIndex];
					// The part is the first MemberPart2D whose FEM part contains this element.
					var part = m2d.Geometry.Parts.OfType<MemberPart2D>()
						.FirstOrDefault(mp => femModel.ContainsElement(mp.FemPartId, element.Element));

					for (int nodeIndex = 0; nodeIndex < element.Nodes.Count; nodeIndex++)
					{
						IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> nodes =
							new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
						foreach (var resultType in elSw.Keys)
						{
							// Entries of different result types are paired by list position, so
							// each type's list must line up element by element and node by node
							// with the first type's list.
							nodes.Add(resultType, elSw[resultType][elIndex].Nodes[nodeIndex]);
						}

						// Evaluate must run before the CopyValueIfPresent calls, because they read
						// the values it leaves in sc.Values.
						sc.Evaluate(nodes, part, m2d, res.XisAtSurfaceTop);

						data.Cells[posLin, 1].CellNumber = element.Element.ElementNumber;
						data.Cells[posLin, 2].CellNumber = element.Nodes[nodeIndex].NodeNumber;
						data.Cells[posLin, 3].CellText =
							string.IsNullOrEmpty(part.Name) ? "" : part.Name;
						data.Cells[posLin, 4].CellText = loadCase;
						data.Cells[posLin, 5].CellNumber = loadValue;
						CopyValueIfPresent(data.Cells[posLin, 6], sc.Values,
							ExcelLowLevel.ResourceStringTable.ReadString(5753));
						CopyValueIfPresent(data.Cells[posLin, 7], sc.Values,
							ExcelLowLevel.ResourceStringTable.ReadString(10345));
						CopyValueIfPresent(data.Cells[posLin, 8], sc.Values,
							ExcelLowLevel.ResourceStringTable.ReadString(10233));
						CopyValueIfPresent(data.Cells[posLin, 9], sc.Values,
							ExcelLowLevel.ResourceStringTable.ReadString(10254));

						// Skipping posNl rows leaves room for the same node's rows from the other
						// load steps.
						posLin += posNl;
					}
				}
			}
		}


		private static void CopyValueIfPresent(ExcelLowLevel.CellAccessor range, IDictionary<string, double> vals,
			string key)
		{
			// A missing key or a NaN value leaves the cell untouched, so it stays empty.
			if (vals.ContainsKey(key))
			{
				if (!double.IsNaN(vals[key]))
				{
					range.CellNumber = vals[key];
				}
			}
		}

		/// <summary>
		/// Finds the first group containing elNo. It adds the full lengths of the elements before
		/// it in group order, plus loadingStepResult times that element's own length. With lengths
		/// 2, 3, 4, the third element and 0.5, the result is 2 + 3 + 0.5·4 = 7.
		/// </summary>
		private static double SumUpToLayer(IDRDResultNonLinear result, int elNo,
			double loadingStepResult)
		{
			foreach (var e in result.FemModel.DistinctElements1D)
			{
				if (e.Value.Any(el => el.ElementNumber == elNo))
				{
					double soFarLength = 0.0;
					foreach (var element1D in e.Value)
					{
						if (element1D.ElementNumber == elNo)
						{
							soFarLength += loadingStepResult * element1D.Length;
							return soFarLength;
						}
						else
						{
							soFarLength += element1D.Length;
						}
					}
				}
			}

			// Returned when no group contains the element number.
			return double.NaN;
		}

		#endregion

	}
}
