    /*
     * Writes nonlinear tendon results to a worksheet, one row for each element position of each
     * tendon in each load case. The first call indexes the bond elements of the first stored
     * nonlinear result by element id and gives each a short name; bondsByIndex and bondNames keep
     * this across later calls. It then writes a header row. For each load case and tendon it
     * matches stress, strain and bond stress records by referenced element id and by position.
     * Each row holds the raw values and values passed through Clamp with the top and bottom
     * min/max tables or bond parameters.
     */
    namespace SyneLin.DRDesignCalculator.Result
    {
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using SyneLin.DRDesign;
        using Singletons;

        /// <summary>
        /// ResultOutputMakerXls
        /// </summary>
        public partial class ResultOutputMakerXls
        {
            /// <summary>
            /// Add the bond properties
            /// </summary>
            /// <param name="title">The title.</param>
            /// <param name="nonLinRes">The non lin resuls list</param>
            /// <param name="outtab">The output table.</param>
            /// <param name="tendons">The tendons.</param>
            private void FillWorksheet(string title, IDRDResultNonLinear nonLinRes, SheetAccessor outtab, IEnumerable<ITendon2D> tendons)
            {
                // Counter for generated bond names. It is local, so numbering restarts at each
                // call, but it is only used while the index is still empty.
                int inum = 0;

                // if it is first design (at least basic) create record in dictionary
                if (this.bondsByIndex.Count == 0)
                {
                    foreach (var t in tendons)
                    {
                        // Bonds are always taken from the first stored nonlinear result, whatever
                        // nonLinRes is passed in.
                        foreach (var el in this.nonLinearResults[0].GetConfiguration1DElements(t))
                        {
                            var bond = el as DataBondElement1D;
                            if (!this.bondNames.TryGetValue(bond, out string id))
                            {
                                // Pre-increment makes the first new bond "B1", the next "B2", and
                                // so on. A bond already in bondNames keeps its earlier name.
                                id = "B" + (++inum);
                                this.bondNames.Add(bond, id);
                            }

                            // The element id must parse as an integer. A repeated id keeps a single
                            // entry for its bond element.
                            this.bondsByIndex[int.Parse(el.Id)] = bond;
                        }
                    }
                }

                // A null or empty title gives the sheet the name "Point1D".
                outtab.Name = string.IsNullOrEmpty(title) ? "Point1D" : title;
                outtab.Cells[1, 1].Value = "Tendon_ID";
                outtab.Cells[1, 2].Value = "B_ID";
                outtab.Cells[1, 3].Value = "B_IDEA";
                outtab.Cells[1, 4].Value = "B_DIST";
                outtab.Cells[1, 5].Value = "B_SLIP";
                outtab.Cells[1, 6].Value = "B_SLIP_TOP";
                outtab.Cells[1, 7].Value = "B_SLIP_BOT";
                outtab.Cells[1, 8].Value = "B_TEN";
                outtab.Cells[1, 9].Value = "STRESS";
                outtab.Cells[1, 10].Value = "STRE_TOP";
                outtab.Cells[1, 11].Value = "STRE_BOT";
                outtab.Cells[1, 12].Value = "BOND";
                outtab.Cells[1, 13].Value = "B_BOND_TOP";
                outtab.Cells[1, 14].Value = "B_BOND_BOT";
                outtab.Cells[1, 15].Value = "B_TRANSLENGTH";

                // Row 1 holds the headers, so data starts at row 2.
                int rcnt = 1;
                int lcnt = nonLinRes.GetLoadCaseCount();

                // all load case results
                var allCaseResults = nonLinRes.GetCalculationValues().ToList();

                for (int i = 0; i < lcnt; i++)
                {
                    // Calculation values are indexed by load case, so there must be at least as
                    // many values as GetLoadCaseCount reports.
                    double caseValue = allCaseResults[i];
                    string caseName = GetSubCaseName(nonLinRes.GetSubCaseType(i));
                    // Load cases are interleaved. With lcnt = 3, case 0 writes rows 2, 5, 8…, case
                    // 1 writes rows 3, 6, 9…, and case 2 writes rows 4, 7, 10…. The counter is not
                    // reset for each tendon, so the row sequence continues across tendons within
                    // one case.
                    rcnt = i + 2;

                    foreach (var t in tendons)
                    {
                        // The top and bottom min/max tables are keyed by element id and are
                        // rebuilt for each tendon and load case.
                        GetTopMinMaxStrainStress(t, nonLinRes, out IDictionary<int, MinMaxStrainStress> stressTop);
                        GetBottomMinMaxStrainStress(t, nonLinRes, out IDictionary<int, MinMaxStrainStress> stressBot);

                        var elements = nonLinRes.GetTendonValuesStressStrainD(t, i);
                        var stress = nonLinRes.GetTendonValuesStress(t, i);
                        var strain = nonLinRes.GetTendonValuesStrainD(t, i);
                        var bondTop = nonLinRes.GetTendonValuesBondStressTop(t, i);
                        var bondBot = nonLinRes.GetTendonValuesBondStressBot(t, i);

                        // A tendon with no element, stress or strain data for this case writes no
                        // rows. Missing bond data only leaves the bond columns empty.
                        if (elements != null && stress != null && strain != null)
                        {
                            foreach (var rElement in elements)
                            {
                                // ReferencedId must parse as an integer. Stress, strain and bond
                                // records are matched to the element by this id, and the first
                                // match is used.
                                int elementId = int.Parse(rElement.ReferencedId);
                                var sStress = stress.FirstOrDefault(x => int.Parse(x.ReferencedId) == elementId);
                                var sStrain = strain.FirstOrDefault(x => int.Parse(x.ReferencedId) == elementId);
                                var sBondTop = bondTop?.FirstOrDefault(x => int.Parse(x.ReferencedId) == elementId);
                                var sBondBot = bondBot?.FirstOrDefault(x => int.Parse(x.ReferencedId) == elementId);

                                if (sStress != null && sStrain != null)
                                {
                                    foreach (var p in rElement.GetPositions())
                                    {
                                        // Positions are matched by exact equality of Position. A
                                        // position missing from either the stress or the strain
                                        // record gives no row.
                                        var stressPos = sStress.GetPositions().FirstOrDefault(x => x.Position == p.Position);
                                        var strainPos = sStrain.GetPositions().FirstOrDefault(x => x.Position == p.Position);
                                        var bondTopPos = sBondTop != null ? sBondTop.GetPositions().FirstOrDefault(x => x.Position == p.Position) : null;
                                        var bondBotPos = sBondBot != null ? sBondBot.GetPositions().FirstOrDefault(x => x.Position == p.Position) : null;

                                        if (stressPos != null && strainPos != null)
                                        {
                                            outtab.Cells[rcnt, 1].Value = elementId.ToString();
                                            // Column 2 gets the tendon name, or an empty string
                                            // when it has none.
                                            outtab.Cells[rcnt, 2].Value = string.IsNullOrEmpty(t.Name) ? string.Empty : t.Name;
                                            // If either lookup fails, column 3 stays unwritten and
                                            // bondElement is null, so the bond-limit columns below
                                            // are skipped.
                                            if (this.bondsByIndex.TryGetValue(int.Parse(rElement.ReferencedId), out DataBondElement1D bondElement) && this.bondNames.TryGetValue(bondElement, out string id))
                                            {
                                                outtab.Cells[rcnt, 3].Value = string.IsNullOrEmpty(id) ? string.Empty : id;
                                            }

                                            outtab.Cells[rcnt, 4].Value = caseName;
                                            // Column 5 gets the case's calculation value, repeated
                                            // on every row of that case.
                                            outtab.Cells[rcnt, 5].NumberValue = caseValue;
                                            outtab.Cells[rcnt, 6].NumberValue = stressPos.Value[0];
                                            outtab.Cells[rcnt, 7].NumberValue = strainPos.Value[0];
                                            outtab.Cells[rcnt, 8].NumberValue = p.Value[0];

                                            bool existsTop = stressTop.TryGetValue(elementId, out MinMaxStrainStress stressTopMin);
                                            bool existsBot = stressBot.TryGetValue(elementId, out MinMaxStrainStress stressBotMin);

                                            // The stress is passed through Clamp with the max and
                                            // min stress from the top table and then from the
                                            // bottom table. Column 11 does the same for the strain
                                            // with the bottom table's strain range.
                                            outtab.Cells[rcnt, 9].NumberValue = Clamp(stressPos.Value[0], stressTopMin.MaxStress, stressTopMin.MinStress);
                                            outtab.Cells[rcnt, 10].NumberValue = Clamp(stressPos.Value[0], stressBotMin.MaxStress, stressBotMin.MinStress);
                                            outtab.Cells[rcnt, 11].NumberValue = Clamp(strainPos.Value[0], stressBotMin.MaxStrain, stressBotMin.MinStrain);

                                            // Both top and bottom bond values must exist at this
                                            // position, or columns 12–15 stay empty.
                                            if (bondTopPos != null && bondBotPos != null)
                                            {
                                                outtab.Cells[rcnt, 12].NumberValue = bondTopPos.Value[0];
                                                outtab.Cells[rcnt, 13].NumberValue = bondBotPos.Value[0];
                                                if (bondElement != null)
                                                {
                                                    // The bounds are symmetric around zero. For example,
                                                    // if GetBondParameter(1) returns -3, the top bond
                                                    // stress is passed to Clamp with 3 and -3. Parameter
                                                    // 3 gives the bounds for the bottom value.
                                                    outtab.Cells[rcnt, 14].NumberValue = Clamp(bondTopPos.Value[0], Math.Abs(bondElement.GetBondParameter(1)), -Math.Abs(bondElement.GetBondParameter(1)));
                                                    outtab.Cells[rcnt, 15].NumberValue = Clamp(bondBotPos.Value[0], Math.Abs(bondElement.GetBondParameter(3)), -Math.Abs(bondElement.GetBondParameter(3)));
                                                }
                                            }

                                            // Jump to this load case's next row, leaving the rows
                                            // in between for the other load cases.
                                            rcnt = rcnt + lcnt;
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
