/*
 * Fills one worksheet with the inputs and results of the first entry in nonLinearResults, as
 * consecutive tables: concrete materials, reinforcement materials with per-element
 * tension-stiffening data and polygon points, bond properties, reinforcement element assignments,
 * and member parts. A single row cursor moves down the sheet and is never reset. Each table is a
 * title row, a header row and data rows, and two increments of the cursor leave one blank row
 * between tables. The method also writes into the class's bondNames and bondsByIndex dictionaries,
 * and their entries remain after the call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using CI.ServiceTypes.Concrete;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {

        /// <summary>
        /// Element ids from GetReinforcementElements link the reinforcement table, the
        /// tension-stiffening lookup and the element assignment table, so all three list the same
        /// ids.
        /// </summary>
        private void WriteResultSheet(
            SheetAccessor sheet, 
            IEnumerable<MemberPart2D> memberParts, 
            IEnumerable<IReinforcement2D> reinforcements)
        {
            // Only the first nonlinear result is read. If its model is not an IDRModel2D, the
            // method returns before touching the sheet, so not even the sheet name is set.
            var model2D = nonLinearResults[0].Model as IDRModel2D;
            if (model2D == null)
            {
                return;
            }

            // The design code comes from the first member part's material only. With no member
            // parts, FirstOrDefault yields null, the type test fails and the European layout is
            // used.
            bool isEuropeanCode = true;
            if (memberParts.Select(part => part.DRMaterial).FirstOrDefault() is GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI)
            {
                isEuropeanCode = false;
            }

            // Row 1 holds the sheet title and row 2 the concrete header, so concrete data starts
            // at row 3.
            sheet.Name = ResourceStringTable.ReadString(4423);
            var x = 1;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(4472);
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(2745);
            // The European header fills columns 2 to 5 and the ACI header only columns 2 and 3.
            // Columns 6 to 10 carry the SLS diagram headers in both layouts.
            if (isEuropeanCode)
            {
                sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(4563);
                sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(4570);
                sheet.Cells[x, 4].Text = ResourceStringTable.ReadString(4577);
                sheet.Cells[x, 5].Text = ResourceStringTable.ReadString(4586);
            }
            else
            {
                sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(5753);
                sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(4653);
            }
            sheet.Cells[x, 6].Text = ResourceStringTable.ReadString(5758);
            sheet.Cells[x, 7].Text = ResourceStringTable.ReadString(5769);
            sheet.Cells[x, 8].Text = ResourceStringTable.ReadString(5788);
            sheet.Cells[x, 9].Text = ResourceStringTable.ReadString(4768);
            sheet.Cells[x, 10].Text = ResourceStringTable.ReadString(4773);

            // Defaults to 0 when the owner has no Member2DAttribute; the column 7 value then
            // equals DeltaCriteriaSLS. The cast to ModelBase throws if Owner is of another type.
            var inputDiagramConcrete = 0.0;
            var attribute = ((ModelBase)model2D.Owner).GetAttribute<Member2DAttribute>();
            if (attribute != null)
            {
                inputDiagramConcrete = attribute.InputDiagramConcrete;
            }
                
            // One row per distinct material, compared by the material type's equality. Materials
            // shared by several member parts appear once.
            var enumListMaterial = memberParts.Select(part => part.DRMaterial).Distinct();
            foreach (var item in enumListMaterial)
            {
                x++;
                sheet.Cells[x, 1].Text = string.IsNullOrEmpty(item.Name) ? "" : item.Name;
                // Column 3 starts with the characteristic strength and is overwritten by
                // DeltaCriteriaSLS when a matching SLS concrete diagram is found further down.
                sheet.Cells[x, 3].Value = item.CharacteristicStrength;

                var concreteECC = item as GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN;
                if (concreteECC != null)
                {
                    sheet.Cells[x, 2].Value = concreteECC.StandardCode;
                    sheet.Cells[x, 4].Value = concreteECC.FCM;
                    sheet.Cells[x, 5].Value = concreteECC.EcAv;
                }

                var concreteACI = item as GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI;
                if (concreteACI != null)
                {
                    sheet.Cells[x, 2].Value = concreteACI.Grade;
                }

                // Takes the first input parameter tied to this material. Without one, or if it is
                // not an SLS concrete diagram, columns 6 to 10 stay blank.
                var parameter = ((IEnumerable<PhysicalParameter>)nonLinearResults[0].Input.Parameters).FirstOrDefault(f => f.Material == item);
                if (parameter != null)
                {
                    var diagram = parameter as SyneLin.DRDesign.MaterialDiagramConcreteSLS;
                    if (diagram != null)
                    {
                        sheet.Cells[x, 3].Value = diagram.DeltaCriteriaSLS;
                        sheet.Cells[x, 6].Value = inputDiagramConcrete;
                        // Divides by one plus the input diagram value. For example,
                        // DeltaCriteriaSLS 30 with inputDiagramConcrete 2 gives 30 / 3 = 10.
                        sheet.Cells[x, 7].Value = (diagram.DeltaCriteriaSLS / (1 + inputDiagramConcrete));
                        sheet.Cells[x, 8].Value = diagram.MaxStrainCrush;
                        sheet.Cells[x, 9].Value = diagram.TensionPresence;
                        sheet.Cells[x, 10].Value = diagram.StrengthRedFactorTension;
                    }
                }
            }

            // Two increments leave one empty row between the concrete table and the reinforcement
            // title.
            x++;
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(4973);
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(2745);
            sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(5086);
            sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(4653);
            if (isEuropeanCode)
            {
                sheet.Cells[x, 4].Text = ResourceStringTable.ReadString(5089);
                sheet.Cells[x, 5].Text = ResourceStringTable.ReadString(5096);
                sheet.Cells[x, 6].Text = ResourceStringTable.ReadString(5099);
                sheet.Cells[x, 7].Text = ResourceStringTable.ReadString(4625);
                sheet.Cells[x, 8].Text = ResourceStringTable.ReadString(5106);
                sheet.Cells[x, 9].Text = ResourceStringTable.ReadString(4785);
            }
            else
            {
                // The ACI header leaves column 5 empty, which matches the ACI data rows: they
                // write columns 2, 3, 4, 6 and 7 but not 5.
                sheet.Cells[x, 4].Text = ResourceStringTable.ReadString(5143);
                sheet.Cells[x, 6].Text = ResourceStringTable.ReadString(5148);
                sheet.Cells[x, 7].Text = ResourceStringTable.ReadString(4625);
                sheet.Cells[x, 8].Text = ResourceStringTable.ReadString(5106);
                sheet.Cells[x, 9].Text = ResourceStringTable.ReadString(4785);
            }
            // Columns 11 to 21 carry the tension-stiffening results in both layouts.
            sheet.Cells[x, 11].Text = ResourceStringTable.ReadString(5143);
            sheet.Cells[x, 12].Text = ResourceStringTable.ReadString(5155);
            sheet.Cells[x, 13].Text = ResourceStringTable.ReadString(5160);
            sheet.Cells[x, 14].Text = ResourceStringTable.ReadString(5165);
            sheet.Cells[x, 15].Text = ResourceStringTable.ReadString(4577);
            sheet.Cells[x, 16].Text = ResourceStringTable.ReadString(4570);
            sheet.Cells[x, 17].Text = ResourceStringTable.ReadString(5170);
            sheet.Cells[x, 18].Text = ResourceStringTable.ReadString(5181);
            sheet.Cells[x, 19].Text = ResourceStringTable.ReadString(5192);
            sheet.Cells[x, 20].Text = ResourceStringTable.ReadString(5195);
            sheet.Cells[x, 21].Text = ResourceStringTable.ReadString(5198);

            // Maps each reinforcement material to its element ids in first-seen order.
            // Reinforcements that share a material merge into one list.
            var dicXls = new Dictionary<DRMaterial, IList<int>>();
            // Keyed by element id. Only the first data element found for each id is kept.
            var aa = new Dictionary<int, DataTensionStiffeningElement1D>();
            foreach (var reinforcement in reinforcements) {
                var elements = nonLinearResults[0].GetReinforcementElements(reinforcement);
                if (elements != null)
                {
                    IList<int> li;
                    if (!dicXls.TryGetValue(reinforcement.DRMaterial, out li)) {
                        li = new List<int>();
                        dicXls.Add(reinforcement.DRMaterial, li);
                    }
                    // Except yields only distinct keys not already in the list. For example, a
                    // list {3, 4} and keys {4, 5, 5} add just 5.
                    li.AddRange(
                        elements
                            .Select(element => element.Key)
                            .Except(li));
                }
                // Data elements are read even when GetReinforcementElements returned null. A null
                // list skips only the tension-stiffening collection for this reinforcement.
                var listData = nonLinearResults[0].GetDataElements(reinforcement);
                if (listData == null)
                {
                    continue;
                }
                
                foreach (var item in listData)
                {
                    var physTypeId = item.Element.PhysTypeID;
                    // Finds the element's physical type by id. This needs PhysicalModel to be an
                    // AnalysisModelK2; the same holds for the nonlinearity lookup below.
                    var pt = ((IEnumerable<AnalysisModel.PhysicalType1DGeneral>)(nonLinearResults[0].PhysicalModel as AnalysisModel.AnalysisModelK2).PhysicalTypes1DGeneral).FirstOrDefault(f => f.ID == physTypeId);
                    if (pt == null)
                    {
                        continue;
                    }
                    var matNonlinearityId = pt.MatNonlinearityID;
                    var materialNonlinearity = ((IEnumerable<AnalysisModel.IMaterialNonlinearity>)(nonLinearResults[0].PhysicalModel as AnalysisModel.AnalysisModelK2).MaterialNonlinearities).FirstOrDefault(f => f.ID == matNonlinearityId);
                    if (materialNonlinearity == null)
                    {
                        continue;
                    }
                    // Only elements whose material nonlinearity has a positive number of load
                    // steps get tension-stiffening data, so other elements leave columns 11 to 21
                    // blank.
                    if (materialNonlinearity.NumberOfLoadSteps <= 0)
                    {
                        continue;
                    }
                    if (!aa.ContainsKey(item.Element.ID))
                    {
                        aa[item.Element.ID] = item as DataTensionStiffeningElement1D;
                    }
                }
            }

            // The same model-wide coefficient is written into column 20 of every row that has
            // tension data.
            var stiffeningCoefficient = model2D.Settings.StiffeningCoefficient;
            
            // Rows are produced only for materials found as keys in dicXls. Reinforcements without
            // elements, or whose material was never collected, add nothing here.
            var rawList = reinforcements.Select(reinforcement => reinforcement.DRMaterialReinforcement).Distinct();
            foreach (var refeRawItem in rawList)
            {
                IList<int> lsReinf;
                if (dicXls.TryGetValue(refeRawItem, out lsReinf))
                {
                    // The first MaterialDiagram in the input for this material, or null if none
                    // exists. The ACI branch and the relaxation column both read it.
                    var diagram = ((IEnumerable)nonLinearResults[0].Input.Parameters).OfType<MaterialDiagram>().FirstOrDefault(d => d.Material == refeRawItem);
                    foreach (var reinforceID in lsReinf) {
                        x++;
                        // One row per element id, labelled with the material name and the id
                        // through the format string.
                        sheet.Cells[x, 1].Text = string.Format(
                            ResourceStringTable.ReadString(5215),
                            string.IsNullOrEmpty(refeRawItem.Name) ? "" : refeRawItem.Name,
                            reinforceID);
                        DataTensionStiffeningElement1D tension;
                        if (aa.TryGetValue(reinforceID, out tension))
                        {
                            sheet.Cells[x, 11].Value = tension.TensionEffectFactor;
                            sheet.Cells[x, 12].Value = tension.ScalingFactor;
                            sheet.Cells[x, 13].Value = tension.SlipOfTheBar;
                            sheet.Cells[x, 14].Value = tension.CrackWidth;
                            sheet.Cells[x, 15].Value = tension.CurvatureInTheElement;
                            sheet.Cells[x, 16].Value = tension.Rotation;
                            sheet.Cells[x, 17].Value = tension.BarStress;
                            sheet.Cells[x, 18].Value = tension.StrainInTheBar;
                            sheet.Cells[x, 19].Value = tension.ConcreteStress;
                            sheet.Cells[x, 20].Value = stiffeningCoefficient;
                            sheet.Cells[x, 21].Text = StiffeningModelLabel((CI.ServiceTypes.Concrete.StiffeningModel)((int)(tension.StiffeningModel)));
                        }
                        // Fetched before the material columns are filled, but its points are
                        // written only after the element row is complete.
                        var line = nonLinearResults[0].GetElementPolygon(reinforceID);
                        if (refeRawItem is GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN)
                        {
                            var dataDiagram = (refeRawItem as GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN);
                            sheet.Cells[x, 2].Value = dataDiagram.StandardCode;
                            sheet.Cells[x, 3].Value = dataDiagram.FYK;
                            sheet.Cells[x, 4].Value = dataDiagram.EsModulus;
                            sheet.Cells[x, 5].Value = dataDiagram.Density;
                            sheet.Cells[x, 6].Value = dataDiagram.StrainAtMaxStressCharacteristic;
                            // Stays at the default text when the diagram type is not one of the
                            // three listed cases.
                            string diagramType = ResourceStringTable.ReadString(5230);
                            switch (dataDiagram.DiagramType)
                            {
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.PlasticNoSofteningNoHardening:
                                    diagramType = ResourceStringTable.ReadString(5233);
                                    break;

                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.PlasticWithSofteningWithHardening:
                                    diagramType = ResourceStringTable.ReadString(5280);
                                    break;
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.ElastoPlasticWithHardening:
                                    diagramType = ResourceStringTable.ReadString(5333);
                                    break;
                            }
                            sheet.Cells[x, 7].Text = diagramType;
                        }
                        if (refeRawItem is GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI)
                        {
                            var concreteACI = refeRawItem as GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI;
                            sheet.Cells[x, 2].Value = concreteACI.StandardCode;
                            sheet.Cells[x, 3].Value = concreteACI.FYK;
                            sheet.Cells[x, 4].Value = concreteACI.EsModulus;
                            // The ACI layout puts density in column 6, where the European layout
                            // puts strain at maximum stress. Column 5 stays empty.
                            sheet.Cells[x, 6].Value = concreteACI.Density;
                            string typeSchema = ResourceStringTable.ReadString(5230);
                            // The hardening flag comes from the input diagram, not from the
                            // material. This requires a diagram of type IMaterialDiagramReinfSteel
                            // for every ACI reinforcement material, and the default text is always
                            // replaced by one of the two branches.
                            if ((diagram as IMaterialDiagramReinfSteel).WithHardening)
                            {
                                typeSchema = ResourceStringTable.ReadString(5333);
                            }
                            else
                            {
                                typeSchema = ResourceStringTable.ReadString(5342);
                            }
                            sheet.Cells[x, 7].Text = typeSchema;
                        }
                        // Column 8 is filled only for SLS steel diagrams and otherwise stays
                        // blank.
                        if (diagram is MaterialDiagramReinfSteelSLS)
                        {
                            var diagramSLS = (diagram as MaterialDiagramReinfSteelSLS);
                            sheet.Cells[x, 8].Text = diagramSLS.RelaxationFactor ? ResourceStringTable.ReadString(4966) : ResourceStringTable.ReadString(4961);
                        }

                        // Each polygon point takes its own row below the element row, with X in
                        // column 9 and Y in column 10. For example, a two-point line uses the
                        // element row plus two more, and the next element starts after them.
                        if (line != null)
                        {
                            foreach (var point in line.Points())
                            {
                                x++;
                                sheet.Cells[x, 9].Value = point.X;
                                sheet.Cells[x, 10].Value = point.Y;
                            }   
                        }
                    }
                }
            }

            x++;
            x++;
            // Bond table: one row per named bond with stiffness, strength and maximum slip.
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(5459);
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(2745);
            sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(5508);
            sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(5515);
            sheet.Cells[x, 4].Text = ResourceStringTable.ReadString(5520);

            // Restarts at 0 on every call. The prefix increment numbers new bonds 1, 2, 3 in the
            // order they are first met.
            int bondCounter = 0;
            foreach (var reinforcement in reinforcements)
            {
                foreach (var dataElement in nonLinearResults[0].GetBondElements(reinforcement))
                {
                    var bond = dataElement as DataBondElement1D;
                    string bondName;
                    // Bonds already in bondNames keep their existing names and do not advance the
                    // counter.
                    if (!bondNames.TryGetValue(bond, out bondName))
                    {
                        bondName = string.Format(ResourceStringTable.ReadString(5531), ++bondCounter);
                        bondNames.Add(bond, bondName);
                    }
                    // Indexed by element id. If two reinforcements report the same element, the
                    // later bond overwrites the earlier one.
                    bondsByIndex[dataElement.Element.ID] = bond;
                }
            }

            // Lists every entry in bondNames, which includes entries already present before this
            // call.
            foreach (var bondItem in bondNames)
            {
                x++;
                sheet.Cells[x, 1].Text = bondItem.Value;
                sheet.Cells[x, 2].Value = bondItem.Key.Stiffness;
                sheet.Cells[x, 3].Value = bondItem.Key.Strength;
                sheet.Cells[x, 4].Value = bondItem.Key.MaxSlip;
            }

            x++;
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(5546);
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(2745);
            sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(5589);
            sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(1251);
            sheet.Cells[x, 4].Text = ResourceStringTable.ReadString(5606);
            sheet.Cells[x, 5].Text = ResourceStringTable.ReadString(5623);

            // Each reinforcement's name, diameter and area share a row with its first element.
            // Further elements go on the following rows with columns 1 to 3 empty.
            foreach (var reinforcement in reinforcements)
            {
                x++;
                sheet.Cells[x, 1].Text = string.IsNullOrEmpty(reinforcement.Name) ? "" : reinforcement.Name;
                sheet.Cells[x, 2].Value = reinforcement.Diameter;
                sheet.Cells[x, 3].Value = reinforcement.Area;
                // For example, with firstRow 10 and three elements, rows 10, 11 and 12 are written
                // and x ends at 13 before stepping back. With no elements, x stays at 10.
                var firstRow = x;
                var elements = nonLinearResults[0].GetReinforcementElements(reinforcement);
                if (elements != null)
                {
                    foreach (var element in elements)
                    {
                        // Uses the same label format as the reinforcement material table, so the
                        // element labels match between the two tables.
                        sheet.Cells[x, 4].Text = string.Format(
                            ResourceStringTable.ReadString(5215),
                            string.IsNullOrEmpty(reinforcement.DRMaterial.Name) ? "" : reinforcement.DRMaterial.Name,
                            element.Key);
                        sheet.Cells[x, 5].Value = element.Value;
                        x++;
                    }
                }
                // When elements were written, steps back one row so the next reinforcement's
                // increment lands directly after the last written row.
                if (x > firstRow)
                {
                    x--;
                }
            }

            x++;
            x++;
            // Member-part table: name, material name and thickness.
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(5638);
            x++;
            sheet.Cells[x, 1].Text = ResourceStringTable.ReadString(2745);
            sheet.Cells[x, 2].Text = ResourceStringTable.ReadString(5606);
            sheet.Cells[x, 3].Text = ResourceStringTable.ReadString(5681);

            // One row per member part in the given order, including duplicates. Unlike the
            // concrete table, no Distinct is applied.
            foreach (var memberPart2D in memberParts)
            {
                x++;
                sheet.Cells[x, 1].Text = string.IsNullOrEmpty(memberPart2D.Name) ? "" : memberPart2D.Name;
                // Reads DRMaterial.Name directly, so each member part needs a non-null material.
                sheet.Cells[x, 2].Text = string.IsNullOrEmpty(memberPart2D.DRMaterial.Name) ? "" : memberPart2D.DRMaterial.Name;
                sheet.Cells[x, 3].Value = memberPart2D.Thickness;
            }
        }
    }
}
