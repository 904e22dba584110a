/*
 * Writes the serviceability results of the first non-linear result into an 11-sheet workbook and
 * saves it to the given path. CreateOutputSLS first empties the bond lookup fields. It returns
 * false without writing anything when the first result is missing or has no converged value.
 * Otherwise it fills the sheets by fixed index, in this order: node table, member parts,
 * reinforcement, supports, results, the stress and crack checks, cut lines, setup and report
 * header. Every sheet writer reads the shared nonLinearResults list at index 0. CollectIncludedIds
 * finds the mesh nodes used by the given parts, reinforcements and supports, and lists only those
 * nodes with their coordinates.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Setup;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        #region Public methods
        public bool CreateOutputSLS(string path,
            IEnumerable<MemberPart2D> parts,
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<Support> supports,
            IEnumerable<LoadImpulse2D> impulses,
            IEnumerable<CutLine2D> cutLines,
            CrackCheckValue1D crackCheckValue,
            StressLimitationCheckValue2D stressConcreteCheckValue,
            StressLimitationCheckValue1D stressReinforcementCheckValue,
            DRAnalysisSetup analysisSetup,
            ICalculationSetup concreteSetup)
        {
            // Both lookups are fields that persist between calls, so they are emptied before any
            // sheet is written.
            bondNames.Clear();
            bondsByIndex.Clear();

            // Only the first non-linear result is exported. Without a converged value there is
            // nothing meaningful to write, so no file is created.
            IDRDResultNonLinear firstResult = nonLinearResults[0];
            if (firstResult == null || !firstResult.IsAnyValueConverged())
            {
                return false;
            }

            // The count of 11 matches the sheet indices 0 to 10 used below, so adding a sheet
            // means changing both the count and the indices.
            WorkbookDocument excelToOut = new WorkbookDocument(11);
            CollectIncludedIds(excelToOut.Sheets[0], parts, reinforcements, supports);
            WriteMemberPartsSheet(excelToOut.Sheets[1], parts);
            WriteReinforcementSheet(excelToOut.Sheets[2], reinforcements);
            WriteSupportRows(excelToOut.Sheets[3], supports);
            WriteResultSheet(excelToOut.Sheets[4], parts, reinforcements);
            WriteResultSheet(null, nonLinearResults[0], excelToOut.Sheets[5], parts, stressConcreteCheckValue);
            FillStressLimitationSheet(null, nonLinearResults[0], excelToOut.Sheets[6], reinforcements, stressReinforcementCheckValue);
            WriteCrackCheckSheet(null, nonLinearResults[0], excelToOut.Sheets[7], reinforcements, crackCheckValue);
            FillCutLineSheet(nonLinearResults[0], excelToOut.Sheets[8], cutLines);
            SaveDrdSetupToExcel(excelToOut.Sheets[9], analysisSetup, concreteSetup);
            WriteReportHeader(excelToOut.Sheets[10]);
            // Saving happens only after every sheet is filled. A true return means the file was
            // written.
            excelToOut.SaveAs(path);
            return true;
        }
        #endregion

        /// <summary>
        /// Gathers node ids from the first result's mesh mapping. Parts, reinforcements or supports
        /// with no mapping entry are skipped. When wb is null, only the set is computed and nothing
        /// is written.
        /// </summary>
        private HashSet<int> CollectIncludedIds(SheetAccessor wb,
            IEnumerable<MemberPart2D> parts,
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<Support> supports)
        {
            // The set drops shared nodes. For example, two triangles sharing an edge add 4 ids,
            // not 6.
            HashSet<int> outputNodes = new HashSet<int>();

            // collect nodes of the member parts
            foreach (MemberPart2D part in parts)
            {
                if (!nonLinearResults[0].MeshMapping.PartToFiniteElementsMap.TryGetValue(part.Id, out IList<IFemElement2D> femElements))
                {
                    continue;
                }

                foreach (IFemElement2D elem in femElements)
                {
                    outputNodes.Add(elem.Node1Id);
                    outputNodes.Add(elem.Node2Id);
                    outputNodes.Add(elem.Node3Id);

                    // Triangles contribute three nodes, and a fourth is added only for
                    // quadrilaterals.
                    if (elem.IsQuadrilateral)
                    {
                        outputNodes.Add(elem.Node4Id);
                    }
                }
            }

            // treat the strip reinforcements
            foreach (IReinforcement2D reinforcement in reinforcements)
            {
                if (!nonLinearResults[0].MeshMapping.ReinforcementToBeamElementsMap.TryGetValue(reinforcement.Id, out IList<IFemElement1D> fem1dElements))
                {
                    continue;
                }

                foreach (IFemElement1D elem in fem1dElements)
                {
                    outputNodes.Add(elem.Node1Id);
                    outputNodes.Add(elem.Node2Id);
                }
            }

            // add supports
            if (supports != null)
            {
                foreach (Support support in supports)
                {
                    // Supports of any other type contribute no nodes.
                    if (support is PointSupport2D ptSup)
                    {
                        if (nonLinearResults[0].MeshMapping.SupportToPointConstraintsMap.Count == 0)
                        {
                            continue;
                        }

                        // Only the first entry of the constraint map is searched, keyed by the
                        // support id. An empty map makes every point support skip.
                        KeyValuePair<int, IDictionary<int, ISinglePointConstraint>> k = nonLinearResults[0].MeshMapping.SupportToPointConstraintsMap.First();
                        if (k.Value.TryGetValue(ptSup.Id, out ISinglePointConstraint constraint))
                        {
                            outputNodes.Add(constraint.NodeId);
                        }
                    }
                    else if (support is LineSupport2D lnSup)
                    {
                        if (nonLinearResults[0].MeshMapping.SupportToLineConstraintsMap.Count == 0)
                        {
                            continue;
                        }

                        // As for point supports, only the first map entry is read, and every
                        // constraint node of the matching line support is added.
                        KeyValuePair<int, IDictionary<int, IList<ISinglePointConstraint>>> k = nonLinearResults[0].MeshMapping.SupportToLineConstraintsMap.First();
                        if (k.Value.TryGetValue(lnSup.Id, out IList<ISinglePointConstraint> constraints))
                        {
                            foreach (ISinglePointConstraint spc in constraints)
                            {
                                outputNodes.Add(spc.NodeId);
                            }
                        }
                    }
                }
            }

            if (wb != null)
            {
                // write the node table
                wb.Name = ResourceStringTable.ReadString(4205);
                wb.Cells[1, 1].Text = ResourceStringTable.ReadString(2449);
                wb.Cells[1, 2].Text = ResourceStringTable.ReadString(2558);
                wb.Cells[1, 3].Text = ResourceStringTable.ReadString(2561);

                // Row 1 holds the headers. rowIdx is incremented before each write, so data starts
                // at row 2.
                int rowIdx = 1;
                // Rows follow the order of MeshMapping.Points rather than the set order. Points
                // that are not model items, or not in the set, are left out.
                foreach (IPoint3D pt in nonLinearResults[0].MeshMapping.Points)
                {
                    IModelItem item = pt as IModelItem;
                    if (item == null || !outputNodes.Contains(item.Id))
                    {
                        continue;
                    }

                    rowIdx++;
                    wb.Cells[rowIdx, 1].Value2 = item.Id;
                    // Both the X and Y columns take the same number format from the resource
                    // table.
                    wb.Cells[rowIdx, 2].NumberFormat = ResourceStringTable.ReadString(4226);
                    wb.Cells[rowIdx, 2].Value2 = pt.X;
                    wb.Cells[rowIdx, 3].NumberFormat = ResourceStringTable.ReadString(4226);
                    wb.Cells[rowIdx, 3].Value2 = pt.Y;
                }
            }

            return outputNodes;
        }
    }
}
