/*
 * Writes a worksheet of vertical support reactions (Fz): each point or line support that has a
 * reaction gets one row with its name and reaction values. One pass over the supports sizes the
 * header row from the longest list of line-support reactions. A second pass writes the data rows.
 * Reactions come only from the first non-linear result, and only from the first entry of its point
 * and line reaction maps. The supports sequence is therefore enumerated twice and must give the
 * same items both times.
 */
using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using Singletons;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteSupportRows(SheetAccessor sheet, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.Support> supports)
        {
            // n ends as the longest reaction list found for any line support, with a floor of 1,
            // and sets how many numbered header columns are written.
            int n = 1;
            int num;
            foreach (SyneLin.DRDesign.Support support in supports)
            {
                if (support is SyneLin.DRDesign.LineSupport2D)
                {
                    SyneLin.DRDesign.LineSupport2D lineSupport2D = support as SyneLin.DRDesign.LineSupport2D;
                    if (this.nonLinearResults[0].SupportReactions.LineSupports.Count != 0)
                    {
                        // Only the first key's map is read; its inner dictionary is keyed by
                        // support Id, and a support missing from it leaves n unchanged.
                        KeyValuePair<int, IDictionary<int, IList<AnalysisModel.ISinglePointConstraint>>> lineReactions = this.nonLinearResults[0].SupportReactions.LineSupports.First();
                        if (lineReactions.Value.TryGetValue(lineSupport2D.Id, out IList<AnalysisModel.ISinglePointConstraint> singlePointConstraints))
                        {
                            n = Math.Max(singlePointConstraints.Count, n);
                        }
                    }
                }
            }
            // num is the current sheet row; row 1 holds headings and each data row is reached by
            // incrementing before writing, so data starts at row 2.
            num = 1;
            sheet.Name = ResourceStringTable.ReadString(4396);
            sheet.Cells[1, 1].Value = ResourceStringTable.ReadString(2745);
            sheet.Cells[1, 2].Value = ResourceStringTable.ReadString(2754);
            int num2;
            string value;
            // Numbered headings fill columns 2 to n+1, e.g. n = 3 gives headings numbered 1, 2, 3
            // in columns 2, 3 and 4.
            for (num2 = 0; num2 < n; num2++)
            {
                value = string.Format(CultureInfo.InvariantCulture, ResourceStringTable.ReadString(3046), (object)(num2 + 1));
                sheet.Cells[num, num2 + 2].Value = value;
            }
            // A support of any other type, or one with no reaction entry, gets no row, so row
            // numbers stay contiguous.
            foreach (SyneLin.DRDesign.Support support2 in supports)
            {
                if (support2 is SyneLin.DRDesign.PointSupport2D)
                {
                    SyneLin.DRDesign.PointSupport2D pointSupport2D = support2 as SyneLin.DRDesign.PointSupport2D;
                    if (this.nonLinearResults[0].SupportReactions.PointSupports.Count != 0)
                    {
                        KeyValuePair<int, IDictionary<int, AnalysisModel.ISinglePointConstraint>> pointReactions = this.nonLinearResults[0].SupportReactions.PointSupports.First();
                        if (pointReactions.Value.TryGetValue(pointSupport2D.Id, out AnalysisModel.ISinglePointConstraint constraint))
                        {
                            num++;
                            // A null or empty name is written as an empty string.
                            sheet.Cells[num, 1].Value = string.IsNullOrEmpty(support2.Name) ? "" : support2.Name;
                            sheet.Cells[num, 2].Value = constraint.Fz;
                        }
                    }
                }
                else if (support2 is SyneLin.DRDesign.LineSupport2D)
                {
                    SyneLin.DRDesign.LineSupport2D lineSupport2D = support2 as SyneLin.DRDesign.LineSupport2D;
                    if (this.nonLinearResults[0].SupportReactions.LineSupports.Count != 0)
                    {
                        KeyValuePair<int, IDictionary<int, IList<AnalysisModel.ISinglePointConstraint>>> lineReactions = this.nonLinearResults[0].SupportReactions.LineSupports.First();
                        if (lineReactions.Value.TryGetValue(lineSupport2D.Id, out IList<AnalysisModel.ISinglePointConstraint> loadCases))
                        {
                            num++;
                            sheet.Cells[num, 1].Value = string.IsNullOrEmpty(support2.Name) ? "" : support2.Name;
                            // num3 is incremented before each write, so the reactions fill columns
                            // 2, 3 and so on, in the order of the list, lining up with the
                            // numbered headings.
                            int num3 = 1;
                            foreach (AnalysisModel.ISinglePointConstraint item in loadCases)
                            {
                                num3++;
                                sheet.Cells[num, num3].Value = item.Fz;
                            }
                        }
                    }
                }
            }
        }
    }
}
