/*
 * Fills one worksheet with two tables, one under the other: the support reactions of a non-linear
 * result, and then the nodal loads, both split by load case. Each table has a header row of unit
 * aliases. The cases are interleaved: each case writes to every numOfCases-th row, starting one
 * row further down per case. Each case ends with a total row. Column 7 of every row adds a moment
 * of the row's x and y forces about globalPointImpulse, and these moments are also summed into the
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common.DataModel.CIS;
using CI.Geometry3D;
using CIS2Recipes;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using PrideZa.Common;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
        /// <summary>
        /// Writes the sheet name, a caption and the headers, then both tables. Supports that are
        /// neither PointSupport2D nor LineSupport2D match no switch case and add no rows.
        /// </summary>
        private void WriteNodeResults(IDRDResultNonLinear result, SheetAccessor sheet, IEnumerable<SyneLin.DRDesign.Support> supports, IEnumerable<LoadImpulse2D> impulses)
        {
            sheet.Name = ResourceStringTable.ReadString(6374);
            // 1-based row index shared by every write. Row 1 holds the caption and row 2 the
            // headers.
            int line = 1;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = FormatLiteral.CAPTION_LOLNODE;
            line++;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = FormatLiteral.CAPTION_NODENAME;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = FormatLiteral.CAPTION_LABEL;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = BasicUnits.CalcLengthRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = BasicUnits.CalcMomentRecipe.UnitAlias;

            // A default Point is (0,0), and nothing here reassigns it, so every lever arm below is
            // measured from the origin.
            System.Windows.Point globalPointImpulse = new System.Windows.Point();
            double xSum = 0;
            double ySum = 0;
            double mzSum = 0;
            double moSum = 0;
            // numOfCases is both the bound of the case loop and the stride between rows of the
            // same case.
            int numOfCases = result.LoadCases.Count();
            List<float> cases = result.LoadCases.ToList();
            int line0 = line;
            for (int lcId = 0; lcId < numOfCases; lcId++)
            {
                double factor = cases[lcId];
                string loadCaseName = GetSubCaseName(result.GetSubCaseType(lcId));
                // With numOfCases = 3 and line0 = 2, case 0 writes rows 3, 6, 9…, case 1 writes
                // rows 4, 7, 10…, and case 2 writes rows 5, 8, 11….
                line = line0 + lcId + 1;

                foreach (var item in supports)
                {
                    switch (item)
                    {
                        case SyneLin.DRDesign.PointSupport2D point:
                            // A point support reads only reaction set 0. A null result skips the
                            // support for this case.
                            var results = result.GetNonLinearReaction(point, 0, lcId);
                            if (results != null)
                                foreach (var resItem in results)
                                {
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = resItem.NDR;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = loadCaseName;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = factor;
                                    // Columns 4 to 6 take R[0], R[1] and R[5]. The same three
                                    // values go into the running sums for this case.
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = resItem.R[0];
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = resItem.R[1];
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = resItem.R[5];

                                    xSum += resItem.R[0];
                                    ySum += resItem.R[1];
                                    mzSum += resItem.R[5];
                                    IPoint3D p2 = nonLinearResults[0].Model.GetNode(resItem.NDR);
                                    double d_x = p2.X - globalPointImpulse.X;
                                    double d_y = p2.Y - globalPointImpulse.Y;
                                    // Moment of the x and y forces about the origin. For a node at
                                    // (2,3) with R[0] = 10 and R[1] = 4, the moment is 4·2 − 10·3
                                    // = −22.
                                    double moment = resItem.R[1]*d_x - resItem.R[0]*d_y;
                                    moSum += moment;
                                    // Column 7 holds the row's own R[5] plus the moment carried
                                    // from its force to the origin.
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = resItem.R[5] + moment;
                                    // Moves to this case's next slot, leaving the rows between it
                                    // for the other cases.
                                    line += numOfCases;
                                }
                            break;
                        case SyneLin.DRDesign.LineSupport2D _:
                            int lineNumber = 0;
                            // Reaction sets are read at index 0, 1, 2… until one comes back null,
                            // which is the only way out of this loop. If index 0 returns null, the
                            // support adds nothing.
                            while (true)
                            {
                                IEnumerable<ResultNode> res = result.GetNonLinearReaction(item, lineNumber, lcId);
                                if (res == null)
                                {
                                    break;
                                }
                                foreach (var resItem in res)
                                {
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = resItem.NDR;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = loadCaseName;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = factor;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = resItem.R[0];
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = resItem.R[1];
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = resItem.R[5];

                                    xSum += resItem.R[0];
                                    ySum += resItem.R[1];
                                    mzSum += resItem.R[5];
                                    IPoint3D p2 = result.Model.GetNode(resItem.NDR);
                                    double d_x = p2.X - globalPointImpulse.X;
                                    double d_y = p2.Y - globalPointImpulse.Y;
                                    double moment = resItem.R[1]*d_x - resItem.R[0]*d_y;
                                    moSum += moment;
                                    AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = resItem.R[5] + moment;
                                    line += numOfCases;
                                }

                                lineNumber++;
                            }

                            break;
                    }
                }

                // The total row takes the next free slot in this case's stride, right after its
                // last reaction row.
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = FormatLiteral.CAPTION_TOTAL;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = loadCaseName;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = factor;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = xSum;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = ySum;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = mzSum;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = moSum;
                // The sums are declared outside the case loop, so they must be cleared here.
                // Otherwise the next case's total would include this one.
                xSum = 0;
                ySum = 0;
                mzSum = 0;
                moSum = 0;

                line += numOfCases;
            }
            // After the loop, line points one stride past the last total row. Two more rows leave
            // a gap before the second header. With no cases at all, that header lands on row 4.
            line++;
            line++;

            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = FormatLiteral.CAPTION_NODENAME;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = FormatLiteral.CAPTION_LABEL;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = BasicUnits.CalcLengthRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = BasicUnits.CalcForceRecipe.UnitAlias;
            AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = BasicUnits.CalcMomentRecipe.UnitAlias;
            // The second table restarts the same interleaving below its own header.
            line0 = line;
            for (int lcId = 0; lcId < numOfCases; lcId++)
            {
                // These sums are declared inside the case loop, so each case starts from zero
                // without an explicit reset.
                double xSumImpulse = 0;
                double ySumImpulse = 0;
                double mzSumImpulse = 0;
                double moSumImpulse = 0;
                double factor = cases[lcId];
                string loadCaseName = GetSubCaseName(result.GetSubCaseType(lcId));
                line = line0 + lcId + 1;
                // Reads only the first solver load case of the model, and reads the same one for
                // every lcId. Cases differ only by factor. If there is no such load case, or it is
                // not a SolverLoadCase, the case writes only a total row of zeros.
                SolverLoadCase loadCase = result.Model.SolverLoadCases.FirstOrDefault() as SolverLoadCase;
                if (loadCase != null)
                {
                    var forceNodes = loadCase.ForceInNode.Select(x => x.NodeId).ToList();
                    // Nodes with forces come first, then nodes that carry only moments. Except
                    // drops moment node ids already in the list, and it also drops repeats among
                    // the moment ids themselves.
                    forceNodes = forceNodes.Concat(loadCase.MomentInNode.Select(x => x.NodeId).Except(forceNodes)).ToList();
                    for (int i = 0; i < forceNodes.Count; i++)
                    {
                        int forceNodeId = forceNodes[i];
                        double xSumImpulseN = 0;
                        double ySumImpulseN = 0;
                        double mzSumImpulseN = 0;
                        // Adds up every force on this node, scaled by the case factor. Two forces
                        // with Fx 5 and 3 and a factor of 1.5 give 12.
                        foreach (var item in loadCase.ForceInNode.Where(forceInNode => (forceInNode.NodeId == forceNodeId)))
                        {
                            xSumImpulseN += item.Fx * factor;
                            ySumImpulseN += item.Fy * factor;
                        }
                        foreach (var item in loadCase.MomentInNode.Where(momentInNode => (momentInNode.NodeId == forceNodeId)))
                        {
                            mzSumImpulseN += item.Mz * factor;
                        }

                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = forceNodeId;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = loadCaseName;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = factor;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = xSumImpulseN;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = ySumImpulseN;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = mzSumImpulseN;

                        xSumImpulse += xSumImpulseN;
                        ySumImpulse += ySumImpulseN;
                        mzSumImpulse += mzSumImpulseN;


                        IPoint3D p2 = result.Model.GetNode(forceNodeId);
                        double d_x = p2.X - globalPointImpulse.X;
                        double d_y = p2.Y - globalPointImpulse.Y;
                        // Uses the same lever-arm formula as the reaction rows, applied to the
                        // summed nodal forces.
                        double moment = ySumImpulseN * d_x - xSumImpulseN * d_y;
                        moSumImpulse += moment;
                        AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = mzSumImpulseN + moment;
                        line += numOfCases;
                    }
                }

                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 1].Value = FormatLiteral.CAPTION_TOTAL;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 2].Value = loadCaseName;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 3].Value = factor;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 4].Value = xSumImpulse;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 5].Value = ySumImpulse;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 6].Value = mzSumImpulse;
                AnalysisOutputHelpers.XlsGetCell(sheet)[line, 7].Value = moSumImpulse;
                // Keeps the stride after the total row, as in the first table, even though nothing
                // follows it here.
                line += numOfCases;
            }
        }
    }
}
