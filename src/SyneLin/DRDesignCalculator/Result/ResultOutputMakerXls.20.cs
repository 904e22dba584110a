/*
 * Writes one worksheet for a stress-limitation check of a nonlinear 2D design case: a header row,
 * then one row per result position of each mapped 1D result element, for every rebar layer and
 * reinforcement. For each layer, the result types come from the check's local indices. Elements
 * are fetched per reinforcement and type, and an element is kept only if the result mapping gives
 * it a non-negative index. The same position of every type is gathered into one dictionary for the
 * check's expression. Rows of different layers are interleaved, stepping by the rebar count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Class ResultOutputMakerXls.
	/// </summary>
	public partial class ResultOutputMakerXls
	{
        /// <summary>
        /// Leaves the sheet untouched when the model is not a 2D model, names it but writes nothing
        /// when the check value is null, and writes only the header row when the check has no local
        /// indices.
        /// </summary>
        private void FillStressLimitationSheet(string caseName, IDRDResultNonLinear caseResult, SheetAccessor sheet, IEnumerable<IReinforcement2D> reinforcements, StressLimitationCheckValue1D stressLimitationCheckValue)
        {
            var model = caseResult.Model as IDRModel2D;
            if (model == null)
            {
                return;
            }

            sheet.Name = string.IsNullOrEmpty(caseName) ? ResourceStringTable.ReadString(10134) : caseName;
            if (stressLimitationCheckValue == null)
            {
                return;
            }

            sheet.Cells[1, 1].Text = ResourceStringTable.ReadString(2754);
            sheet.Cells[1, 2].Text = ResourceStringTable.ReadString(2745);
            sheet.Cells[1, 3].Text = ResourceStringTable.ReadString(5836);
            sheet.Cells[1, 4].Text = ResourceStringTable.ReadString(5851);
            sheet.Cells[1, 5].Text = ResourceStringTable.ReadString(5143);
            sheet.Cells[1, 6].Text = ResourceStringTable.ReadString(10179);
            sheet.Cells[1, 7].Text = ResourceStringTable.ReadString(10184);
            sheet.Cells[1, 8].Text = ResourceStringTable.ReadString(10197);

            // r is the row cursor, with row 1 holding the header; c is both the number of rebar
            // layers iterated and the row stride between consecutive rows of one layer.
            int r = 1, c = caseResult.RebarCount;
            var z = caseResult.RebarLevel.ToList();

            // Keeps only element ids whose mapped index is non-negative; results of any other
            // element are dropped by the filter below.
            var mappedIds = caseResult.ResultMapping.ElementIndices.Where(kv => kv.Value >= 0).Select(kv => kv.Key).ToList();

            var reinforcementLocalIndices = stressLimitationCheckValue.LocalIndices;
            if (reinforcementLocalIndices == null || reinforcementLocalIndices.Count == 0)
            {
                return;
            }

            int current = r;
            for (int i = 0; i < c; i++)
            {
                double level = z[i];
                string cmpnt = GetComponent(caseResult.RebarFrom(i));
                // Layer i starts at row i + 2, and each later row of the layer adds c, so with c =
                // 3 layer 0 fills rows 2, 5, 8 and layer 1 fills rows 3, 6, 9.
                r = current + i + 1;
                var fatigue = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
                // Groups the local indices by the result type in their value; only the group key
                // is read later, so each distinct type is queried once per reinforcement.
                foreach (var g in reinforcementLocalIndices.GroupBy(kvp => kvp.Value.Item1))
                {
                    IList<Tuple<string, int>> fi = new List<Tuple<string, int>>();
                    foreach (var kvp in g)
                    {
                        fi.Add(Tuple.Create(kvp.Key, kvp.Value.Item2));
                    }
                    var f = Tuple.Create(g.Key, fi);
                    fatigue.Add(f);
                }

                var maxStresses = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IReinforcement2D, ResultElement1D>>>();
                foreach (var summary in reinforcements)
                {
                    foreach (var f in fatigue)
                    {
                        // A null array skips this type for this reinforcement, while an empty
                        // filtered sequence still creates the type's entry with an empty list.
                        var arrElement = caseResult.GetResultElements1DByComponent(f.Item1, summary, i);
                        IEnumerable<ResultElement1D> maxResults = arrElement?.Where(r1 => mappedIds.Contains(r1.Id));
                        if (maxResults != null)
                        {
                            List<Tuple<IReinforcement2D, ResultElement1D>> maxsi;
                            if (!maxStresses.TryGetValue(f.Item1, out maxsi))
                            {
                                maxsi = new List<Tuple<IReinforcement2D, ResultElement1D>>();
                                maxStresses.Add(f.Item1, maxsi);
                            }
                            foreach (var max in maxResults)
                            {
                                maxsi.Add(Tuple.Create(summary, max));
                            }
                        }
                    }
                }

                var designRes = model;

                // No reinforcement returned results for any type on this layer, so the layer
                // writes no rows.
                if (maxStresses.Count == 0)
                {
                    continue;
                }
                // The first type's list drives the loops, and kvI and kk are reused on every other
                // type's list, which relies on all lists holding the same reinforcements and
                // elements in the same order with equal position counts.
                var t = maxStresses.Keys.First();
                var maxStressCount = maxStresses[t].Count;
                for (int kvI = 0; kvI < maxStressCount; kvI++)
                {
                    var bar = maxStresses[t][kvI];
                    var maxReinf = bar.Item1;
                    var maxResult = bar.Item2;
                    for (int kk = 0; kk < maxResult.Positions.Count; kk++)
                    {
                        var computedExpressions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                        foreach (var f in maxStresses.Keys)
                        {
                            computedExpressions.Add(f, maxStresses[f][kvI].Item2.Positions[kk]);
                        }
                        // Evaluates the check's expression from the aligned positions of all types
                        // for this reinforcement on the 2D model.
                        double value = stressLimitationCheckValue.GetValueFromExpression(computedExpressions, maxReinf, designRes, caseResult.DesignService);

                        sheet.Cells[r, 1].Value = maxResult.Element.Id;
                        sheet.Cells[r, 2].Text = string.IsNullOrEmpty(maxReinf.Group) ? "" : maxReinf.Group;
                        sheet.Cells[r, 3].Text = cmpnt;
                        sheet.Cells[r, 4].Value = level;
                        // Columns 5 to 8 each receive the check's maximum allowed stress, each
                        // paired with a different resource string.
                        SetWritingData(sheet.Cells[r, 5], stressLimitationCheckValue.MaxAllowedStress, ResourceStringTable.ReadString(5143));
                        SetWritingData(sheet.Cells[r, 6], stressLimitationCheckValue.MaxAllowedStress, ResourceStringTable.ReadString(10220));
                        SetWritingData(sheet.Cells[r, 7], stressLimitationCheckValue.MaxAllowedStress, ResourceStringTable.ReadString(10233));
                        SetWritingData(sheet.Cells[r, 8], stressLimitationCheckValue.MaxAllowedStress, ResourceStringTable.ReadString(10254));
                        // Moves to this layer's next row, skipping the rows that belong to the
                        // other layers.
                        r += c;
                    }
                }
            }
        }
    }
}
