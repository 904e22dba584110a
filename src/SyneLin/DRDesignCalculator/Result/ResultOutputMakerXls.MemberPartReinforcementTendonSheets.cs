/*
 * Writes three worksheets of final crack results, taken from the FEM model of the first entry in
 * nonLinearResults: one for 2D member parts, one for reinforcement and one for tendons. Each
 * method names its sheet, writes headings in row 1, then looks up each input item's finite
 * elements by Id and writes one row per element from row 2 down. An item with no match in the
 * lookup adds no rows.
 */
using System.Collections.Generic;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteMemberPartsSheet(SheetAccessor sheet,
            IEnumerable<MemberPart2D> memberParts2D)
        {
            sheet.Name = ResourceStringTable.ReadString(4237);
            var table = sheet.Table;
            table[1, 1].Value = ResourceStringTable.ReadString(2745);
            table[1, 2].Value = ResourceStringTable.ReadString(2754);
            table[1, 3].Value = ResourceStringTable.ReadString(2769);
            table[1, 4].Value = ResourceStringTable.ReadString(2780);
            table[1, 5].Value = ResourceStringTable.ReadString(2791);
            table[1, 6].Value = ResourceStringTable.ReadString(2802);

            // index holds the last written row and is raised before each write, so rows stay
            // contiguous across members; a part with two elements fills rows 2 and 3, and the next
            // part with one element fills row 4.
            int index = 1;
            foreach (var memberPart2D in memberParts2D)
            {
                // A part whose Id has no entry in MemberElements2D is skipped without leaving an
                // empty row.
                if (nonLinearResults[0].FemModel.MemberElements2D.TryGetResultByMember(memberPart2D.Id, out var femElements2D))
                {
                    foreach (var el in femElements2D)
                    {
                        index++;
                        // A null or whitespace-only name is written as an empty string, and the
                        // name repeats on every element row of that part.
                        table[index, 1].Value = string.IsNullOrWhiteSpace(memberPart2D.Name)
                            ? ""
                            : memberPart2D.Name;
                        table[index, 2].FormatedValue = el.FinalCrackStrainS();
                        table[index, 3].FormatedValue = el.FinalCrackStrainBot();
                        table[index, 4].FormatedValue = el.FinalCrackStrainTop();

                        table[index, 5].FormatedValue = el.FinalCrackWidthWk();
                        // Column 6 is written only when IsDeffWkLimit returns true; otherwise that
                        // cell is not set.
                        if (el.IsDeffWkLimit())
                            table[index, 6].FormatedValue = el.FinalCrackLengthLs();
                    }
                }
            }
        }

        /// <summary>
        /// Reinforcement results come from the 1D elements, and the sheet has four columns, not
        /// six.
        /// </summary>
        private void WriteReinforcementSheet(SheetAccessor sheet,
            IEnumerable<IReinforcement2D> reinforcement2D)
        {
            sheet.Name = ResourceStringTable.ReadString(4270);
            var table = sheet.Table;
            table[1, 1].Value = ResourceStringTable.ReadString(2745);
            table[1, 2].Value = ResourceStringTable.ReadString(2754);
            table[1, 3].Value = ResourceStringTable.ReadString(2769);
            table[1, 4].Value = ResourceStringTable.ReadString(2780);

            int index = 1;
            foreach (var _reinf in reinforcement2D)
            {
                // A reinforcement whose Id has no applied-force result is skipped.
                if (nonLinearResults[0].FemModel.MemberElements1D.TryGetResultAppliedForce(_reinf.Id, out var femElements1D))
                {
                    foreach (var el in femElements1D)
                    {
                        index++;
                        table[index, 1].Value = string.IsNullOrWhiteSpace(_reinf.Name)
                            ? ""
                            : _reinf.Name;
                        table[index, 2].FormatedValue = el.FinalCrackStrainS();
                        // This column uses the same heading resource as column 3 of the member
                        // part sheet, but holds FinalCrackStrainX rather than FinalCrackStrainBot.
                        table[index, 3].FormatedValue = el.FinalCrackStrainX();
                        table[index, 4].FormatedValue = el.FinalCrackWidthWk();
                    }
                }
            }
        }

        /// <summary>
        /// The tendon sheet has the same layout and lookup as the reinforcement sheet and differs
        /// only in its sheet name and input items.
        /// </summary>
        private void WriteTendonSheet(SheetAccessor sheet, IEnumerable<ITendon2D> tendon2D)
        {
            sheet.Name = ResourceStringTable.ReadString(4345);
            var table = sheet.Table;
            table[1, 1].Value = ResourceStringTable.ReadString(2745);
            table[1, 2].Value = ResourceStringTable.ReadString(2754);
            table[1, 3].Value = ResourceStringTable.ReadString(2769);
            table[1, 4].Value = ResourceStringTable.ReadString(2780);

            int index = 1;
            foreach (var tendon in tendon2D)
            {
                if (nonLinearResults[0].FemModel.MemberElements1D.TryGetResultAppliedForce(tendon.Id, out var femElements1D))
                {
                    foreach (var el in femElements1D)
                    {
                        index++;
                        table[index, 1].Value = string.IsNullOrWhiteSpace(tendon.Name)
                            ? ""
                            : tendon.Name;
                        table[index, 2].FormatedValue = el.FinalCrackStrainS();
                        table[index, 3].FormatedValue = el.FinalCrackStrainX();
                        table[index, 4].FormatedValue = el.FinalCrackWidthWk();
                    }
                }
            }
        }
    }
}
