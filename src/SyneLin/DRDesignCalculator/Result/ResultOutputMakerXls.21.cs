/*
 * Fills a worksheet with stress limitation check rows for the 2D model held by the first
 * non-linear result. It writes a fixed header row, then takes the check's result-type limitations
 * for Nx, Ny and Nxy, groups them by result type, and reads the stored results for every member
 * part under each group. The collected results are walked by element index and node index. For
 * each position, the node of every result type is gathered, the per-node check is run, and the row
 * is written.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Resources;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Writes one row per node of each result element of the first grouped result type; rows
        /// start at 2 because row 1 holds the headers.
        /// </summary>
        void FillStressSheet(SheetAccessor worksheet, IEnumerable<MemberPart2D> memberParts, StressLimitationCheckValue2D stressLimitationCheckValue2D)
        {
            // Any model that is not the 2D kind leaves the sheet untouched, not even renamed.
            IDRModel2D model = nonLinearResults[0].Model as IDRModel2D;
            if (model == null)
                return;

            worksheet.Name = Strings.StressLimitations;

            // The sheet is already renamed here, so a null check value leaves a named sheet with
            // no header row.
            if (stressLimitationCheckValue2D == null)
                return;

            var cell = worksheet.Cell(1, 1);
            cell.Value = Strings.ExcelCheckedElement;

            cell = worksheet.Cell(1, 2);
            cell.Value = Strings.ExcelStress;

            // Column 3 holds the member name, so it takes the name caption the other result
            // sheets put over a member part's name.
            cell = worksheet.Cell(1, 3);
            cell.Value = ResourceStringTable.ReadString(2745);

            cell = worksheet.Cell(1, 4);
            cell.Value = Strings.Member;

            cell = worksheet.Cell(1, 5);
            cell.Value = Strings.Element + ":";

            cell = worksheet.Cell(1, 6);
            cell.Value = "x [mm]";

            cell = worksheet.Cell(1, 7);
            cell.Value = "z [mm]";

            int indexRow = 1;
            IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> resultTypeLimitations = stressLimitationCheckValue2D.ResultTypes;
            // A missing or empty limitation map leaves only the header row on the sheet.
            if (resultTypeLimitations == null || resultTypeLimitations.Count == 0)
                return;

            // get result combinations
            var combinationResultTypes = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
            // Only entries typed Nx, Ny or Nxy pass the filter. Each group pairs one result type
            // with a list of (entry key, Item2) pairs for every entry of that type. For example,
            // entries A→(Nx,3) and B→(Nx,5) become one Nx group holding [(A,3),(B,5)].
            foreach (IGrouping<ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>>> resG in resultTypeLimitations
                .Where(kv => kv.Value.Item1 == ResultElement2DReader.ResultType.Nx || kv.Value.Item1 == ResultElement2DReader.ResultType.Ny || kv.Value.Item1 == ResultElement2DReader.ResultType.Nxy)
                .GroupBy(kv => kv.Value.Item1))
            {

                var combinationResultType = new List<Tuple<string, int>>();
                foreach (var keyValue in resG)
                {
                    combinationResultType.Add(Tuple.Create(keyValue.Key, keyValue.Value.Item2));
                }

                var pair = Tuple.Create(resG.Key, (IList<Tuple<string, int>>)combinationResultType);
                combinationResultTypes.Add(pair);
            }

            // get res values
            var checkResults = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
            foreach (var memberPart in memberParts)
            {
                foreach (var pair in combinationResultTypes)
                {
                    // This read runs once per member part and group. A null result means that part
                    // adds nothing for that type.
                    IEnumerable<ResultElement2D> s = ResultElement2DReader.GetStrainsStoredOnMembers(nonLinearResults[0], pair.Item2, memberPart, resultCase);
                    if (s != null)
                    {
                        List<ResultElement2D> checkResult;
                        if (!checkResults.TryGetValue(pair.Item1, out checkResult))
                        {
                            checkResult = new List<ResultElement2D>();
                            checkResults.Add(pair.Item1, checkResult);
                        }

                        // Results from all member parts are appended to one list per type, in the
                        // order the member parts are visited. The write loop below pairs entries
                        // of different types by the same index i.
                        checkResult.AddRange(s);
                    }
                }
            }

            // write it
            IDRModel2D modelCopy = model;
            var rowName = ReadMemberName(nonLinearResults[0].ParentPartID);
            if (checkResults.Count == 0)
                return;
            // The first key's list sets both the element count and, per element, the node count
            // used for every type.
            ResultElement2DReader.ResultType firstKey = checkResults.Keys.First();
            for (int i = 0; i < checkResults[firstKey].Count; i++)
            {
                // The row's member is the part whose product id matches the element's parent
                // result id.
                MemberPart2D member = memberParts.OfType<MemberPart2D>().FirstOrDefault(m => m.Product.IdMemberPart2D == checkResults[firstKey][i].ParentResultID);
                int memberId = member.Id;
                for (int j = 0; j < checkResults[firstKey][i].Nodes.Count; j++)
                {
                    Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultValues = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                    // For node j of element i, the node at the same i and j is taken from each
                    // type's list and keyed by its type.
                    foreach (var resultType in checkResults.Keys)
                    {
                        resultValues.Add(resultType, checkResults[resultType][i].Nodes[j]);
                    }

                    // The check receives the gathered node values, the member, the model and the
                    // name read from the first result's parent part.
                    var stressCoefficient = this.StressLimitationCheckValue(stressLimitationCheckValue2D, resultValues, member, modelCopy, this.ReadMemberName(nonLinearResults[0].ParentPartID));

                    // One row per node, written after the check for this node is computed.
                    indexRow++;
                    worksheet.Cell(indexRow, 1).Value = stressLimitationCheckValue2D.StressLimitationCheckId;
                    worksheet.Cell(indexRow, 2).Value = this.ResultType2String(checkResults[firstKey][i].ResultType);
                    // A null or empty member name is written as an empty cell.
                    worksheet.Cell(indexRow, 3).Value = string.IsNullOrEmpty(member.Name) ? "" : member.Name;
                    // Columns 4 to 7 take values from the check value's Properties. Each is looked
                    // up by its own key; column 4 uses the same caption as its header.
                    CopyValueIfPresent(worksheet.Cell(indexRow, 4), stressLimitationCheckValue2D.Properties, Strings.Member);
                    CopyValueIfPresent(worksheet.Cell(indexRow, 5), stressLimitationCheckValue2D.Properties, ResourceStringTable.ReadString(10345));
                    CopyValueIfPresent(worksheet.Cell(indexRow, 6), stressLimitationCheckValue2D.Properties, ResourceStringTable.ReadString(10233));
                    CopyValueIfPresent(worksheet.Cell(indexRow, 7), stressLimitationCheckValue2D.Properties, ResourceStringTable.ReadString(10254));
                }
            }
        }
    }
}
