/*
 * Fills one worksheet with a per-node result table for 2D members: a header row of resource
 * strings, then one row for each node of each member's original elements. For each member it reads
 * element sets for resultCase from the first entry of nonLinearResults: original,
 * calculation-model, cross-section and total. It also passes copies of the original and
 * calculation-model sets, with a map of the original element ids, to GetNodesOrEdges. Nodes are
 * matched across the sets by element id and then node id. Principal stress and strain values come
 * from MainValuesCalculator using the copied sets; the other columns are read straight from the
 * matched nodes.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using AnalysisModel;
using System.Linq;
using SyneLin.DRDesignCalculator.Utils;
using MainValuesCalc;
using CheckIt;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using Singletons;
using MainValues = CheckIt.CheckIt.MainValues;


namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result making xls
	/// </summary>
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Fills the worksheet.
		/// </summary>
		/// <param name="worksheetObj">The worksheet.</param> 
		/// <param name="lstMembers"></param>
		/// <param name="isForCsce"></param>
		/// <param name="setXStart"></param>
		/// <param name="setYStart"></param>
		private void FillWorksheet(SheetAccessor worksheetObj, IEnumerable<MemberPart2D> lstMembers, bool isForCsce, double setXStart, double setYStart)
		{
			// Cell indexes are 1-based, and row 1 holds the header titles.
			worksheetObj.Name = ResourceStringTable.ReadString(5885);

			// set header in columns
			worksheetObj.Cells[1, 1].Text = ResourceStringTable.ReadString(2754);
			worksheetObj.Cells[1, 2].Text = ResourceStringTable.ReadString(2449);
			worksheetObj.Cells[1, 3].Text = ResourceStringTable.ReadString(2745);
			worksheetObj.Cells[1, 4].Text = ResourceStringTable.ReadString(5936);
			worksheetObj.Cells[1, 5].Text = ResourceStringTable.ReadString(5943);
			worksheetObj.Cells[1, 6].Text = ResourceStringTable.ReadString(5950);
			worksheetObj.Cells[1, 7].Text = ResourceStringTable.ReadString(5959);
			worksheetObj.Cells[1, 8].Text = ResourceStringTable.ReadString(5966);
			worksheetObj.Cells[1, 9].Text = ResourceStringTable.ReadString(5973);
			worksheetObj.Cells[1, 10].Text = ResourceStringTable.ReadString(5982);
			worksheetObj.Cells[1, 11].Text = ResourceStringTable.ReadString(5985);
			worksheetObj.Cells[1, 12].Text = ResourceStringTable.ReadString(5992);
			worksheetObj.Cells[1, 13].Text = ResourceStringTable.ReadString(5999);
			worksheetObj.Cells[1, 14].Text = ResourceStringTable.ReadString(6006);
			worksheetObj.Cells[1, 15].Text = ResourceStringTable.ReadString(6013);
			worksheetObj.Cells[1, 16].Text = ResourceStringTable.ReadString(6022);
			worksheetObj.Cells[1, 17].Text = ResourceStringTable.ReadString(6029);
			worksheetObj.Cells[1, 18].Text = ResourceStringTable.ReadString(6038);
			// The header defines 19 columns, matching the 19 cells written per data row below, so
			// a new column needs a change in both places.
			worksheetObj.Cells[1, 19].Text = ResourceStringTable.ReadString(6061);

			// data from result 
			int row = 1;
			// row starts at 1 and is incremented before each write, so the first data row is 2 and
			// rows continue across all members.
			foreach (var member in lstMembers)
			{
				// A member with no entry in MemberElements of the first result writes no rows.
				if (!nonLinearResults[0].FemModel.MemberElements.TryGetValue(member.Id, out IList<IFemElement2D> lstFemElement))
				{
					continue;
				}
				// Only the keys matter in this loop: each original element id is entered with
				// value 1, and a repeated id overwrites the same key.
				IDictionary<int, int> id2DMap = new Dictionary<int, int>();

				var elements2DOnMemberOriginal = nonLinearResults[0].GetOriginalElements(member, resultCase);
				var elements2DOnMemberOriginalCopy = elements2DOnMemberOriginal.Select(e => e.Clone());
				foreach (var element2D in elements2DOnMemberOriginal)
				{
					id2DMap[element2D.Element.Id] = 1;
				}

				GetNodesOrEdges(elements2DOnMemberOriginalCopy, id2DMap, out ResultElement2DNode elementNode, out ResultElement2DNode elementEdge);
				var elements2DOnMemberCalculationModel = nonLinearResults[0].GetCalculationModelElements(member, resultCase);
				var elements2DOnMemberCalculationModelCopy = elements2DOnMemberCalculationModel.Select(e => e.Clone());
				// The second call reuses the same id map, and its out values replace those from
				// the first call.
				GetNodesOrEdges(elements2DOnMemberCalculationModelCopy, id2DMap, out elementNode, out elementEdge);
				var elements2DOnMemberCrossSection = nonLinearResults[0].GetCrossSectionElements(member, resultCase);
				var elements2DOnMemberTotal = nonLinearResults[0].GetTotalElements(member, resultCase);

				// If any of the sets is null, the whole member writes no rows.
				if (elements2DOnMemberCalculationModelCopy != null && elements2DOnMemberOriginal != null && elements2DOnMemberOriginalCopy != null &&
					elements2DOnMemberCalculationModel != null && elements2DOnMemberCrossSection != null && elements2DOnMemberTotal != null)
				{
					foreach (var element2D in elements2DOnMemberOriginal)
					{
						int elementId = element2D.Element.Id;
						// FirstOrDefault takes the first element with the matching id in each set,
						// so any later element with the same id is ignored.
						var calculationModelCopy = elements2DOnMemberCalculationModelCopy.FirstOrDefault(e => e.Element.Id == elementId);
						var originalCopy = elements2DOnMemberOriginalCopy.FirstOrDefault(e => e.Element.Id == elementId);
						var calculationModel = elements2DOnMemberCalculationModel.FirstOrDefault(e => e.Element.Id == elementId);
						var crossSection = elements2DOnMemberCrossSection.FirstOrDefault(e => e.Element.Id == elementId);
						var total = elements2DOnMemberTotal.FirstOrDefault(e => e.Element.Id == elementId);

						if (element2D != null && originalCopy != null && calculationModel != null && crossSection != null && total != null)
						{
							// Rows are driven by the nodes of the original elements; nodes present
							// only in other sets never appear.
							foreach (var node in element2D.Nodes)
							{
								var nodeCalculationModelCopy = calculationModelCopy.Nodes.FirstOrDefault(n => n.Id == node.Id);
								var nodeOriginalCopy = originalCopy.Nodes.FirstOrDefault(n => n.Id == node.Id);
								var nodeCalculationModel = calculationModel.Nodes.FirstOrDefault(n => n.Id == node.Id);
								var nodeCrossSection = crossSection.Nodes.FirstOrDefault(n => n.Id == node.Id);
								var nodeTotal = total.Nodes.FirstOrDefault(n => n.Id == node.Id);

								// A node gets a row only when the cross-section, total, calculation-model
								// and copied results all contain its id. Otherwise it is silently left out.
								if (node != null && nodeCrossSection != null && nodeTotal != null &&
									nodeCalculationModel != null && nodeCalculationModelCopy != null && nodeOriginalCopy != null)
								{
									// line at xls
									row++;
									// The element id is written as text and the node id as a
									// value; a null or empty member name becomes an empty cell.
									worksheetObj.Cells[row, 1].Text = elementId.ToString();
									worksheetObj.Cells[row, 2].Value = node.Id;
									worksheetObj.Cells[row, 3].Text = String.IsNullOrEmpty(member.Name) ? "" : member.Name;
									// Columns 4–6 take values 5–7 of the calculation-model node,
									// and columns 7–9 take values 0–2 of the original node.
									worksheetObj.Cells[row, 4].Value = nodeCalculationModel.GetValue(5);
									worksheetObj.Cells[row, 5].Value = nodeCalculationModel.GetValue(6);
									worksheetObj.Cells[row, 6].Value = nodeCalculationModel.GetValue(7);
									worksheetObj.Cells[row, 7].Value = node.GetValue(0);
									worksheetObj.Cells[row, 8].Value = node.GetValue(1);
									worksheetObj.Cells[row, 9].Value = node.GetValue(2);

									// Stress uses the same value indexes 5–7 as columns 4–6, and
									// strain uses indexes 0–2 as columns 7–9, but both read from
									// the copied sets rather than the nodes written above.
									MainValues stressMainValues = MainValuesCalculator.CalculateStress(nodeCalculationModelCopy.GetValue(5), nodeCalculationModelCopy.GetValue(6), nodeCalculationModelCopy.GetValue(7));
									MainValues strainMainValues = MainValuesCalculator.CalculateStrain(nodeOriginalCopy.GetValue(0), nodeOriginalCopy.GetValue(1), nodeOriginalCopy.GetValue(2));

									// Only the strain angle is written; the stress result supplies
									// just its Max and Min.
									worksheetObj.Cells[row, 10].Value = strainMainValues.Angle;
									worksheetObj.Cells[row, 11].Value = stressMainValues.Max;
									worksheetObj.Cells[row, 12].Value = stressMainValues.Min;
									worksheetObj.Cells[row, 13].Value = strainMainValues.Max;
									worksheetObj.Cells[row, 14].Value = strainMainValues.Min;
									// Columns 15–19 take cross-section value 0, total value 1,
									// total value 0, then cross-section values 1 and 2, so the
									// total's two values appear in reverse index order.
									worksheetObj.Cells[row, 15].Value = nodeCrossSection.GetValue(0);
									worksheetObj.Cells[row, 16].Value = nodeTotal.GetValue(1);
									worksheetObj.Cells[row, 17].Value = nodeTotal.GetValue(0);
									worksheetObj.Cells[row, 18].Value = nodeCrossSection.GetValue(1);
									worksheetObj.Cells[row, 19].Value = nodeCrossSection.GetValue(2);
								}
							}
						}
					}
				}
			}
		}
	}
}
