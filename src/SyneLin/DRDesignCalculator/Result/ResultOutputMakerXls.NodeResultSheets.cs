/*
 * Writes nodal results of a nonlinear analysis into spreadsheet sheets, one sheet per call. Each
 * writer first narrows the frame's selectable points to those whose model-item Id is in the
 * caller's set. It then asks the result object for node rows, puts resource-table headers in row 1
 * and writes values below. The summary writer reads the first entry of nonLinearResults for the
 * resultCase field. The other two walk every sub-case and interleave them so that each node's
 * sub-cases sit in consecutive rows, using GetSubCaseName for the label column.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using System.Linq;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.DataModel;
using Singletons;
namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Fills one sheet with a single row per selected node, taken from nonLinearResults[0] for
        /// the current resultCase: id, then node values 0, 1 and 5.
        /// </summary>
        private void WriteSummarySheet(SheetAccessor sheet, HashSet<int> selectedNodeIds)
        {
            IList<IPoint3D> selectedPoints = new List<IPoint3D>();
            // Kept points follow the order of SelectableMembers, not the order of the id set; ids
            // in the set that match no point are ignored.
            foreach (var point in nonLinearResults[0].Frame2D.SelectableMembers)
            {
                if (selectedNodeIds.Contains((point as IModelItem).Id))
                    selectedPoints.Add(point);
            }
            sheet.Name = ResourceStringTable.ReadString(5795);

            sheet.Cells[1, 1].Text = ResourceStringTable.ReadString(2449);
            sheet.Cells[1, 2].Text = ResourceStringTable.ReadString(3302);
            sheet.Cells[1, 3].Text = ResourceStringTable.ReadString(3307);
            sheet.Cells[1, 4].Text = ResourceStringTable.ReadString(3312);

            int intRow = 1;
            // A null result leaves the sheet with only its header row; otherwise rows start at 2
            // and run one per returned node.
            IEnumerable<ResultNode> nodes = nonLinearResults[0].Results(selectedPoints, resultCase);
            if (nodes != null)
            {
                foreach (ResultNode node in nodes)
                {
                    intRow += 1;
                    sheet.Cells[intRow, 1].Value = node.Id;
                    sheet.Cells[intRow, 2].Value = node.GetValue(0);
                    sheet.Cells[intRow, 3].Value = node.GetValue(1);
                    sheet.Cells[intRow, 4].Value = node.GetValue(5);
                }
            }

        }

        /// <summary>
        /// Writes every sub-case of the given result, and adds columns for the sub-case label and
        /// its load coefficient ahead of the three node values.
        /// </summary>
        private void WriteNamedResultSheet(string sheetName, IDRDResultNonLinear result, SheetAccessor sheet, HashSet<int> selectedNodeIds)
        {
            IList<IPoint3D> selectedPoints = new List<IPoint3D>();
            foreach (var point in result.Frame2D.SelectableMembers)
            {
                if (selectedNodeIds.Contains((point as IModelItem).Id))
                    selectedPoints.Add(point);
            }
            // A null or empty name falls back to the same default resource string the summary
            // sheet uses.
            sheet.Name = string.IsNullOrEmpty(sheetName) ? ResourceStringTable.ReadString(5795) : sheetName;

            sheet.Cells[1, 1].Text = ResourceStringTable.ReadString(2449);
            sheet.Cells[1, 2].Text = ResourceStringTable.ReadString(5836);
            sheet.Cells[1, 3].Text = ResourceStringTable.ReadString(5851);
            sheet.Cells[1, 4].Text = ResourceStringTable.ReadString(3302);
            sheet.Cells[1, 5].Text = ResourceStringTable.ReadString(3307);
            sheet.Cells[1, 6].Text = ResourceStringTable.ReadString(3312);

            int intRow = 1;
            int count = result.SubCount;
            // Coefficients is read by sub-case index, so it needs at least SubCount entries or
            // list[j] throws.
            List<float> list = result.Coefficients.ToList();
            for (int j = 0; j < count; j++)
            {
                double subCaseLoadCoefficient = list[j];
                string subCaseDescription = this.GetSubCaseName(result.GetSubCaseType(j));
                // The first node of sub-case j lands on row j + 2, and each later node steps down
                // by SubCount rows. With SubCount = 3, sub-case 1 fills rows 3, 6, 9, so rows
                // group by node in blocks of three, one row per sub-case. Those blocks line up
                // only if every sub-case returns its nodes in the same order.
                intRow = j + 2;
                IEnumerable<ResultNode> nodes = result.Results(selectedPoints, j);
                if (nodes != null)
                {
                    foreach (ResultNode node in nodes)
                    {
                        sheet.Cells[intRow, 1].Value = node.Id;
                        sheet.Cells[intRow, 2].Text = subCaseDescription;
                        sheet.Cells[intRow, 3].Value = subCaseLoadCoefficient;
                        sheet.Cells[intRow, 4].Value = node.GetValue(0);
                        sheet.Cells[intRow, 5].Value = node.GetValue(1);
                        sheet.Cells[intRow, 6].Value = node.GetValue(5);
                        intRow += count;
                    }
                }
            }


        }
        /// <summary>
        /// Writes the same interleaved sub-case layout and columns as WriteNamedResultSheet, but
        /// always under the default sheet name.
        /// </summary>
        private void WriteNodeValueSheet(IDRDResultNonLinear result, SheetAccessor sheet, HashSet<int> selectedNodeIds, NodeValue nodeValue)
        {
            IList<IPoint3D> selectedPoints = new List<IPoint3D>();
            foreach (var point in result.Frame2D.SelectableMembers)
            {
                if (selectedNodeIds.Contains((point as IModelItem).Id))
                    selectedPoints.Add(point);
            }
            sheet.Name = ResourceStringTable.ReadString(5795);

            sheet.Cells[1, 1].Text = ResourceStringTable.ReadString(2449);
            sheet.Cells[1, 2].Text = ResourceStringTable.ReadString(5836);
            sheet.Cells[1, 3].Text = ResourceStringTable.ReadString(5851);
            sheet.Cells[1, 4].Text = ResourceStringTable.ReadString(3302);
            sheet.Cells[1, 5].Text = ResourceStringTable.ReadString(3307);
            sheet.Cells[1, 6].Text = ResourceStringTable.ReadString(3312);

            int intRow = 1;
            int count = result.SubCount;
            List<float> list = result.Coefficients.ToList();
            for (int j = 0; j < count; j++)
            {
                double subCaseLoadCoefficient = list[j];
                string subCaseDescription = this.GetSubCaseName(result.GetSubCaseType(j));
                intRow = j + 2;
                IEnumerable<ResultNode> nodes = result.Results(selectedPoints, j);
                if (nodes != null)
                {
                    foreach (ResultNode node in nodes)
                    {
                        sheet.Cells[intRow, 1].Value = node.Id;
                        sheet.Cells[intRow, 2].Text = subCaseDescription;
                        sheet.Cells[intRow, 3].Value = subCaseLoadCoefficient;
                        sheet.Cells[intRow, 4].Value = node.GetValue(0);
                        sheet.Cells[intRow, 5].Value = node.GetValue(1);
                        sheet.Cells[intRow, 6].Value = node.GetValue(5);
                        intRow += count;
                    }
                }
            }


        }

        /// <summary>
        /// Turns a sub-case type into the label written in column 2 of the sub-case sheets.
        /// </summary>
        private string GetSubCaseName(SubCaseType subCaseType)
        {
            switch (subCaseType)
            {
                case SubCaseType.Nonlinear:
                    return ResourceStringTable.ReadString(458);
                case SubCaseType.Linear:
                    return ResourceStringTable.ReadString(461);
                case SubCaseType.SpecialLoads:
                    return ResourceStringTable.ReadString(455);
                // Any enum value other than the three listed gets one shared fallback label.
                default:
                    return ResourceStringTable.ReadString(5870);
            }
        }
    }
}
