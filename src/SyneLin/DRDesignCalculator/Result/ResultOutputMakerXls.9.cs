/*
 * Writes one nonlinear result into a worksheet: a header row of 16 columns, then one row for each
 * stress position of each reinforcement element under each load combination. The first call, while
 * bondsByIndex is still empty, names the bond elements of the first entry of nonLinearResults and
 * indexes them by element id. Later calls reuse these shared maps, so every sheet shows the same
 * bond names. Rows are interleaved: each combination j starts at row j+2 and steps by the number
 * of combinations, so one element position's combinations sit in adjacent rows.
 */
using CI.ServicesCommon.Title.Model;
using GALVENO.StructModel.Elements.SetElements;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using SyneLin.DRDesign.FormSettings.Origin;
using SyneLin.DRDesign.Spreadsheets.Methods;
using SyneLin.WsDimensioner.Spreadsheets;
using PrideZa.Spreadsheets.Abstractions;
using PrideZa.Spreadsheets.Abstractions.Asposes;
using MathNet.Numerics.LinearAlgebra;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Only the element list of the first result is read here, to build the bond maps.
        /// </summary>
        readonly IList<IDRDResultNonLinear> nonLinearResults;
        /// <summary>
        /// Display name for each bond element. Kept across calls so the names stay stable from
        /// sheet to sheet.
        /// </summary>
        readonly IDictionary<DataBondElement1D, string> bondNames;
        /// <summary>
        /// Bond element looked up by its Id converted to int, which is matched against the stress
        /// element ids when rows are written.
        /// </summary>
        readonly IDictionary<int, DataBondElement1D> bondsByIndex;
        /// <summary>
        /// Fills sheet w for result res. cApp becomes the sheet name, or a resource default when it
        /// is null or empty. The order in which reinforcements are enumerated sets both the bond
        /// numbering and the row order.
        /// </summary>
        void FillResultSheet(string cApp, IDRDResultNonLinear res, SheetAccessor w, IEnumerable<IReinforcement2D> reinforcements)
        {

            int i = 0;
            // The maps are built only once, on the first sheet, and every later sheet reuses them.
            if(bondsByIndex.Count == 0)
            {
                foreach (var item in reinforcements)
                {
                    // Each element is cast to DataBondElement1D and used as a dictionary key.
                    foreach (var element in nonLinearResults[0].GetElements(item))
                    {
                        var bondElement = element as DataBondElement1D;
                        string bondStr;
                        // A bond element that appears again keeps its first name, and the counter
                        // does not move. For example, elements A, B, A become prefix+1, prefix+2,
                        // with A still prefix+1.
                        if (!bondNames.TryGetValue(bondElement, out bondStr))
                        {
                            bondStr = ResourceStringTable.ReadString(5531) + (++i);
                            bondNames[bondElement] = bondStr;
                        }
                        // A repeated id overwrites the earlier entry, so the last element with
                        // that id is the one kept.
                        bondsByIndex[Convert.ToInt32(element.Id)] = bondElement;
                    }
                }
            }

            // The header labels below come from resource ids. Columns 1 to 16 match the cells
            // written for each row further down.
            string title = String.IsNullOrEmpty(cApp) ? ResourceStringTable.ReadString(6088) : cApp;
            w.Name = title;
            w.Cells[1, 1].Value = ResourceStringTable.ReadString(2754);
           
            w.Cells[1, 2].Value = ResourceStringTable.ReadString(2745);
            w.Cells[1, 3].Value = ResourceStringTable.ReadString(6143);
            w.Cells[1, 4].Value = ResourceStringTable.ReadString(5836);
            w.Cells[1, 5].Value = ResourceStringTable.ReadString(5851);
            w.Cells[1, 6].Value = ResourceStringTable.ReadString(6152);
            w.Cells[1, 7].Value = ResourceStringTable.ReadString(6155);
            w.Cells[1, 8].Value = ResourceStringTable.ReadString(455);
            w.Cells[1, 9].Value = ResourceStringTable.ReadString(6158);
            w.Cells[1, 10].Value = ResourceStringTable.ReadString(6177);
            w.Cells[1, 11].Value = ResourceStringTable.ReadString(6192);
            w.Cells[1, 12].Value = ResourceStringTable.ReadString(6207);
            w.Cells[1, 13].Value = ResourceStringTable.ReadString(6220);
            w.Cells[1, 14].Value = ResourceStringTable.ReadString(6233);
            w.Cells[1, 15].Value = ResourceStringTable.ReadString(6258);
            w.Cells[1, 16].Value = ResourceStringTable.ReadString(6283);
            
            // The number of entries in LstMinMaxStrains sets the number of combinations and the
            // step between the rows of one combination.
            int row = 1;
            int rowsInData = res.LstMinMaxStrains.Count;
            // Indexed by j alongside LstMinMaxStrains, so the list needs at least rowsInData
            // entries.
            var rows = res.LstCombinationIds.ToList();

            for (int j = 0; j < rowsInData; j++)
            {
                double comboId = rows[j];
                string loadcaseName = GetSubCaseName(res.GetSubCaseType(j));
                // row is reset for each combination but runs on across reinforcements. With 3
                // combinations, j=0 writes rows 2, 5, 8… and j=1 writes rows 3, 6, 9…
                row = j + 2;
                foreach (var reinf in reinforcements)
                {
                    IDictionary<int, MinMaxStrainStress> stress;
                    IDictionary<int, MinMaxStrainStress> strain;
                    // The per-element min/max dictionaries are fetched for this reinforcement and
                    // feed columns 9 to 11.
                    reinf.GetElementsMinMaxStress(res, out stress);
                    reinf.GetElementsMinMaxStrain(res, out strain);

                    // Holds the bond stress state for this combination. Its first tuple feeds
                    // column 16.
                    var tuple = res.GetBondStressState(reinf, j);
                    var posStress = res.GetEccentricityStress(reinf, j);
                    var posStrain = res.GetEccentricityStrain(reinf, j);
                    var posSlip = res.GetEccentricitySlip(reinf, j);
                    var posForce = res.GetOffsetForce(reinf, j);
                    var posLocalSlip = res.GetLocalSlip(reinf, j);
                    // Stress, strain and slip are all required. Force and local slip are optional,
                    // and their columns are left empty when either is missing.
                    if (posStress != null && posStrain != null && posSlip != null)
                    {
                       
                        foreach(var elem in posStress)
                        {
                            int elementId = Convert.ToInt32(elem.ElementId);
                            // Partner elements are matched by Id converted to int, so ids that
                            // differ only in type or format still match.
                            var strainElem = posStrain.FirstOrDefault(d => Convert.ToInt32(d.ElementId) == elementId);
                            var slipElem = posSlip.FirstOrDefault(d => Convert.ToInt32(d.ElementId) == elementId);
                            var forceElem = posForce.FirstOrDefault(d => Convert.ToInt32(d.ElementId) == elementId);
                            var localSlipElem = posLocalSlip.FirstOrDefault(d => Convert.ToInt32(d.ElementId) == elementId);

                            // Stress elements with no strain or slip partner write no row and do
                            // not advance row.
                            if(strainElem == null || slipElem == null)
                                continue;

                            foreach (var position in elem.Positions)
                            {
                                // Positions are matched by equal Position value. A stress position
                                // without both strain and slip is skipped, and row is not
                                // advanced.
                                var strainPos = strainElem.Positions.FirstOrDefault(d => d.Position == position.Position);
                                var slipPos = slipElem.Positions.FirstOrDefault(d => d.Position == position.Position);
                                var forcePos = forceElem != null ? forceElem.Positions.FirstOrDefault(d => d.Position == position.Position) : null;
                                var localSlipPos = localSlipElem != null ? localSlipElem.Positions.FirstOrDefault(d => d.Position == position.Position) : null;

                                if (strainPos == null || slipPos == null)
                                    continue;

                                w.Cells[row, 1].Value = elementId.ToString();
                                // Column 3 holds the bond name only when the element id is a known
                                // bond. Otherwise it is left unwritten.
                                w.Cells[row, 2].Value = string.IsNullOrWhiteSpace(reinf.Name) ? "" : reinf.Name;

                                DataBondElement1D bondElem;
                                if(bondsByIndex.TryGetValue(elementId, out bondElem))
                                {
                                    string value;
                                    if (bondNames.TryGetValue(bondElem, out value))
                                    {
                                        w.Cells[row, 3].Value = String.IsNullOrWhiteSpace(value) ? "" : value;

                                    }
                                }


                                w.Cells[row, 4].Value = loadcaseName;
                                w.Cells[row, 5].DoubleValue = comboId;
                                w.Cells[row, 6].DoubleValue = strainPos.Value[0];
                                w.Cells[row, 7].DoubleValue = slipPos.Value[0];
                                // Columns 6 to 8 hold the first component of strain, slip and
                                // stress at this position.
                                w.Cells[row, 8].DoubleValue = position.Value[0];

                                MinMaxStrainStress stre;
                                MinMaxStrainStress sta;
                                // When the id is absent, TryGetValue leaves stre and sta at their
                                // default values.
                                stress.TryGetValue(elementId, out stre);
                                strain.TryGetValue(elementId, out sta);
                                // Columns 9 to 11 pass the position values, together with that
                                // element's max and min from the stress and strain dictionaries,
                                // to LimitValue.
                                w.Cells[row, 9].DoubleValue = LimitValue(strainPos.Value[0], stre.MaxStress, stre.MinStress);
                                w.Cells[row, 10].DoubleValue = LimitValue(strainPos.Value[0], sta.MaxStress, sta.MinStress);
                                w.Cells[row, 11].DoubleValue = LimitValue(slipPos.Value[0], sta.MaxStrain, sta.MinStrain);

                                // Columns 12 to 15 are filled only when both force and local slip
                                // exist at this position, and columns 14 and 15 also need the bond
                                // element. Otherwise they stay empty.
                                if(forcePos != null && localSlipPos != null)
                                {
                                    w.Cells[row, 12].DoubleValue = forcePos.Value[0];
                                    w.Cells[row, 13].DoubleValue = localSlipPos.Value[0];
                                    if (bondElem != null)
                                    {
                                        // The bounds are plus and minus the arctangent of the bond
                                        // element's state slope 1 for force and state slope 3 for
                                        // local slip. They are used only when the element id
                                        // resolved to a bond element.
                                        w.Cells[row, 14].DoubleValue = LimitValue(forcePos.Value[0], MathNet.Numerics.Trig.Atan(bondElem.GetStateSlope(1)), -MathNet.Numerics.Trig.Atan(bondElem.GetStateSlope(1)));
                                        w.Cells[row, 15].DoubleValue = LimitValue(localSlipPos.Value[0], MathNet.Numerics.Trig.Atan(bondElem.GetStateSlope(3)), -MathNet.Numerics.Trig.Atan(bondElem.GetStateSlope(3)));
                                    }
                                }

                                // Column 16 is written only on rows of the first and last stress
                                // elements, on every position of each. The first uses Item1 of the
                                // first tuple and the last uses Item2. With a single element both
                                // branches run, and Item2 overwrites.
                                if (elem == posStress.First())
                                {
                                    var bs = tuple.FirstOrDefault();
                                    if((bs != null ? bs.Item1 : null) != null)
                                        w.Cells[row, 16].DoubleValue = bs.Item1.Positions.FirstOrDefault().Value[0];

                                }
                                if(elem == posStress.Last())
                                {
                                    var bs = tuple.FirstOrDefault();
                                    if((bs != null ? bs.Item2 : null) != null)
                                        w.Cells[row, 16].DoubleValue = bs.Item2.Positions.FirstOrDefault().Value[0];

                                }

                                // Moves this combination's cursor to its slot in the next block of
                                // rows.
                                row = row + rowsInData;
                            }
                        }

                    }
                    


                }

            }
        }
    }
}
