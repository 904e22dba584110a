/*
 * Builds one worksheet of bond results for prestressing tendons, one row per bond element
 * position. FillWorksheet first writes the sheet name and a header row, then walks each tendon's
 * bond elements and joins them with the stress, strain, shear stress and slip results that share
 * the same element id and position. Each row also holds values checked against limits: per-element
 * min/max groups from the first nonlinear result, and symmetric bounds taken from the bond's own
 * parameters. The method reads class state shared with other parts of the partial class:
 * nonLinearResults, resultCase, bondsByIndex and bondNames.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SyneLin.DRDesign;
    using Singletons;

    /// <summary>
    /// Class maker of table for xls sheet.
    /// </summary>
    public partial class ResultOutputMakerXls
    {
        private void FillWorksheet(SheetAccessor resultSheetItem, IEnumerable<ITendon2D> tendons)
        {
            // The sheet name and the thirteen header texts come from the resource table. Header
            // column k labels data column k written below, so the two must change together.
            resultSheetItem.Name = ResourceStringTable.ReadString(6290);
            resultSheetItem.Cells[1, 1].Text = ResourceStringTable.ReadString(2754);
            resultSheetItem.Cells[1, 2].Text = ResourceStringTable.ReadString(2745);
            resultSheetItem.Cells[1, 3].Text = ResourceStringTable.ReadString(6143);
            resultSheetItem.Cells[1, 4].Text = ResourceStringTable.ReadString(6152);
            resultSheetItem.Cells[1, 5].Text = ResourceStringTable.ReadString(6155);
            resultSheetItem.Cells[1, 6].Text = ResourceStringTable.ReadString(455);
            resultSheetItem.Cells[1, 7].Text = ResourceStringTable.ReadString(6158);
            resultSheetItem.Cells[1, 8].Text = ResourceStringTable.ReadString(6177);
            resultSheetItem.Cells[1, 9].Text = ResourceStringTable.ReadString(6192);
            resultSheetItem.Cells[1, 10].Text = ResourceStringTable.ReadString(6207);
            resultSheetItem.Cells[1, 11].Text = ResourceStringTable.ReadString(6220);
            resultSheetItem.Cells[1, 12].Text = ResourceStringTable.ReadString(6233);
            resultSheetItem.Cells[1, 13].Text = ResourceStringTable.ReadString(6258);

            // Row counter shared across all tendons. It starts on the header row and is
            // incremented before each write, so the first data row is 2 and later tendons continue
            // below earlier ones with no gaps.
            int i = 1;
            foreach (var tendon in tendons)
            {
                // The min/max groups are keyed by element id and always come from
                // nonLinearResults[0], while the per-position results below are also filtered by
                // resultCase.
                GetBondStrainGroupMinMax(tendon, nonLinearResults[0], out IDictionary<int, MinMaxStrainStress> strainGroup);
                GetBondStressGroupMinMax(tendon, nonLinearResults[0], out IDictionary<int, MinMaxStrainStress> stressGroup);

                IEnumerable<ResultElement1D> bondElements = GetBondElements(nonLinearResults[0], tendon, resultCase);
                IEnumerable<ResultElement1D> stresses = GetBondStresses(nonLinearResults[0], tendon, resultCase);
                IEnumerable<ResultElement1D> strains = GetBondStrains(nonLinearResults[0], tendon, resultCase);
                IEnumerable<ResultElement1D> shearStresses = GetBondShearStresses(nonLinearResults[0], tendon, resultCase);
                IEnumerable<ResultElement1D> slips = GetBondSlips(nonLinearResults[0], tendon, resultCase);

                // A tendon contributes no rows if its bond elements or any of the four result sets
                // is null.
                if (bondElements != null)
                {
                    if (stresses != null && strains != null && shearStresses != null && slips != null)
                    {
                        foreach (var bondElement in bondElements)
                        {
                            int elementId = bondElement.Element.Id;
                            // Each lookup is a linear scan that keeps only the first result with
                            // the same element id. An element with no match in any one set is
                            // skipped entirely.
                            var stress = stresses.FirstOrDefault(e => e.Element.Id == elementId);
                            var strain = strains.FirstOrDefault(e => e.Element.Id == elementId);
                            var shearStress = shearStresses.FirstOrDefault(e => e.Element.Id == elementId);
                            var slip = slips.FirstOrDefault(e => e.Element.Id == elementId);

                            if (stress != null && strain != null && shearStress != null && slip != null)
                            {
                                // The bond element's positions drive the rows. The other results
                                // are matched by exact equality of Position, so a position missing
                                // from any set produces no row.
                                foreach (ResultElement1DPosition position in bondElement.Positions)
                                {
                                    var stressPosition = ((IEnumerable<ResultElement1DPosition>)stress.Positions).FirstOrDefault(p => p.Position == position.Position);
                                    var strainPosition = ((IEnumerable<ResultElement1DPosition>)strain.Positions).FirstOrDefault(p => p.Position == position.Position);
                                    var shearStressPosition = ((IEnumerable<ResultElement1DPosition>)shearStress.Positions).FirstOrDefault(p => p.Position == position.Position);
                                    var slipPosition = ((IEnumerable<ResultElement1DPosition>)slip.Positions).FirstOrDefault(p => p.Position == position.Position);

                                    // A skipped position does not advance i, so no blank rows are
                                    // left in the sheet.
                                    if (stressPosition != null && strainPosition != null && shearStressPosition != null && slipPosition != null)
                                    {
                                        i++;
                                        resultSheetItem.Cells[i, 1].Text = elementId.ToString();
                                        resultSheetItem.Cells[i, 2].Text = string.IsNullOrEmpty(tendon.Name) ? string.Empty : tendon.Name;
                                        // The bond definition is looked up by element id and then
                                        // used both for its display name and for the limit
                                        // parameters in columns 12 and 13.
                                        DataBondElement1D bond = bondsByIndex[bondElement.Element.Id];
                                        resultSheetItem.Cells[i, 3].Text = string.IsNullOrEmpty(bondNames[bond]) ? string.Empty : bondNames[bond];
                                        resultSheetItem.Cells[i, 4].Value = stressPosition.GetValue(0);
                                        resultSheetItem.Cells[i, 5].Value = strainPosition.GetValue(0);
                                        resultSheetItem.Cells[i, 6].Value = position.GetValue(0);

                                        // The TryGetValue results are ignored, so an element id
                                        // missing from a group leaves the default
                                        // MinMaxStrainStress value in place for the comparisons
                                        // below.
                                        strainGroup.TryGetValue(elementId, out MinMaxStrainStress strainGroupValues);
                                        stressGroup.TryGetValue(elementId, out MinMaxStrainStress stressGroupValues);

                                        // CompareWithLimits is called with the value, then the
                                        // upper limit, then the lower limit.
                                        resultSheetItem.Cells[i, 7].Value = CompareWithLimits(stressPosition.GetValue(0), strainGroupValues.MaxStress, strainGroupValues.MinStress);
                                        resultSheetItem.Cells[i, 8].Value = CompareWithLimits(stressPosition.GetValue(0), stressGroupValues.MaxStress, stressGroupValues.MinStress);
                                        resultSheetItem.Cells[i, 9].Value = CompareWithLimits(strainPosition.GetValue(0), stressGroupValues.MaxStrain, stressGroupValues.MinStrain);
                                        resultSheetItem.Cells[i, 10].Value = shearStressPosition.GetValue(0);
                                        resultSheetItem.Cells[i, 11].Value = slipPosition.GetValue(0);
                                        // The shear stress and slip limits form symmetric bands
                                        // built from bond parameters 1 and 3. For example, if
                                        // parameter 1 converts to 2.5, the shear stress is
                                        // compared against 2.5 and -2.5.
                                        resultSheetItem.Cells[i, 12].Value = CompareWithLimits(shearStressPosition.GetValue(0), Convert.ToDouble(bond.GetParameter(1)), -Convert.ToDouble(bond.GetParameter(1)));
                                        resultSheetItem.Cells[i, 13].Value = CompareWithLimits(slipPosition.GetValue(0), Convert.ToDouble(bond.GetParameter(3)), -Convert.ToDouble(bond.GetParameter(3)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
