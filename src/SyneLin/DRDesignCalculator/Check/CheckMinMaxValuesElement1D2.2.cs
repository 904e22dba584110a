/*
 * Gathers the beam and wall results of the current calculation case for one min/max check and
 * hands them to CollectMinMaxValues. For a nonlinear result it also gathers the results of an
 * earlier ULS or SLS case. The earlier case is the smallest ULS case id, or else the smallest SLS
 * id, and is used only if it does not exceed the current case index held in this.index. Beam
 * results are read per reinforcement and kept only for load cases marked 3 in the settings. Wall
 * results are read per Wall2D in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using CI.BasicTypes;
using CI.BasicTypes.FailureCheck;
using CI.BasicTypes.ReinforcementMeshResult;
using CI.BasicTypes.ReinforcementResult;
using CI.BasicTypes.ResultsFlow;
using CI.Geometry2D;


namespace SyneLin.DRDesignCalculator.Check
{
    internal partial class CheckMinMaxValuesElement1D2
    {
        /// <summary>
        /// Returns false at once when the result's model is not an IDRModel2D. Otherwise it returns
        /// whatever CollectMinMaxValues gives for the gathered data; reinforcements is enumerated
        /// here and is also passed on to that call.
        /// </summary>
        private bool CheckElementMinMax(CheckValue1D2 valueType, IEnumerable<IReinforcement2D> reinforcements)
        {
            IDRModel2D model = drdResult.Model as IDRModel2D;
            if (model == null)
                return false;
            IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> previousResults = null;
            IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> previousResults2D = null;
            // A null cast here means a linear result: no case ids are looked up, the local index
            // stays -1, and no previous results are gathered.
            var resultType = drdResult as IDRDResultNonLinear;
            // The local index, unlike the field this.index that names the current case, holds the
            // earlier case id; -1 means none was found.
            int index = -1;
            var subCaseIds = resultType?.GetCaseIdsOfType(SubCaseType.ULS);
            if(subCaseIds != null && subCaseIds.Any())
            {
                var id = subCaseIds.Min();
                // Example: ULS ids {4, 7} with this.index 7 give index 4. With this.index 4 they
                // also give index 4, but the current case is itself the earliest. With this.index
                // 2 the index stays -1, and SLS is tried next.
                if(id <= this.index)
                {
                    index = id;
                }
                // Previous dictionaries are created only for a strictly earlier case. When the ids
                // are equal they stay null here and are pointed at the current results at the end.
                if (id < this.index)
                {
                    previousResults = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                    previousResults2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                }
            }
            // SLS ids are consulted only when ULS gave no id at or below this.index, which
            // includes having no ULS ids at all.
            if (index == -1)
            {
                subCaseIds = resultType?.GetCaseIdsOfType(SubCaseType.SLS);
                if (subCaseIds != null && subCaseIds.Any())
                {
                    var id = subCaseIds.Min();
                    if (id <= this.index)
                    {
                        index = id;
                    }
                    if (id < this.index)
                    {
                        previousResults = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        previousResults2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }
                }
            }
            // Only case keys whose settings value is 3 pass. This set filters the beam results
            // below and is also passed on to CollectMinMaxValues.
            HashSet<int> selectedIndices = new HashSet<int>(drdResult.Settings.CaseTypes
                .Where(c => c.Value == 3)
                .Select(c => c.Key));
            IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> results =
                new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
            IDictionary<DataType, List<DataElement1D>> dataresults =
                new Dictionary<DataType, List<DataElement1D>>();
            List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>
                memberLCElements = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
            // Only ResLCs entries of the Total result type are kept, so this grouping yields at
            // most one group. memberLCElements therefore gets at most one entry, pairing the type
            // with every (key, Item2) pair of that type.
            var PT = valueType.ResLCs
                .Where(c => c.Value.Item1 == ResultElement1DReader.ResultType.Total)
                .GroupBy(c => c.Value.Item1);
            foreach (var c in PT)
            {
                var Type = c.Key;
                List<Tuple<string, int>> LCIds = new List<Tuple<string, int>>();
                foreach (var x in c)
                {
                    LCIds.Add(Tuple.Create(x.Key, x.Value.Item2));
                }
                Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> tuple = Tuple.Create(Type, (IList<Tuple<string, int>>)LCIds);
                memberLCElements.Add(tuple);
            }
            List<Tuple<DataType, IList<Tuple<string, int>>>>
            memberLoadCaseDatas = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
            // Same grouping for load-case data: only DataType.LoadCase entries are kept, giving at
            // most one entry.
            var data = valueType.LCDatas
                .Where(c => c.Value.Item1 == DataType.LoadCase)
                .GroupBy(c => c.Value.Item1);
            foreach (var c in data)
            {
                var Type = c.Key;
                List<Tuple<string, int>> LCIds = new List<Tuple<string, int>>();
                foreach (var x in c)
                {
                    LCIds.Add(Tuple.Create(x.Key, x.Value.Item2));
                }
                Tuple<DataType, IList<Tuple<string, int>>> tuple = Tuple.Create(Type, (IList<Tuple<string, int>>)LCIds);
                memberLoadCaseDatas.Add(tuple);
            }

            // Results of all reinforcements are appended into one list per result type, so each
            // list follows the order of the reinforcements.
            foreach (IReinforcement2D reinforcement in reinforcements)
            {
                foreach (var keyVal in memberLCElements)
                {
                    // Reads the current-case beam results. A null reader skips this type for this
                    // reinforcement without creating an empty list.
                    IEnumerable<ResultElement1D> reader = GetResultElement1DReader(drdResult, keyVal.Item1, reinforcement, this.index);
                    if (reader != null)
                    {
                        if (!results.TryGetValue(keyVal.Item1, out List<ResultElement1D> values))
                        {
                            values = new List<ResultElement1D>();
                            results.Add(keyVal.Item1, values);
                        }
                        // The filter uses the load case index of the first Result1D of each
                        // element, so every element needs at least one Result1D; First throws on
                        // an empty sequence.
                        values.AddRange(reader.Where(x => selectedIndices.Contains(x.Result1D.First().LoadCaseIndex)));
                    }
                    // This holds only when a strictly earlier case was found, which is exactly
                    // when previousResults was created, so the dictionary is not null here.
                    if (index > -1 && index < this.index)
                    {
                        reader = GetResultElement1DReader(drdResult, keyVal.Item1, reinforcement, index);
                        if (reader != null)
                        {
                            if (!previousResults.TryGetValue(keyVal.Item1, out List<ResultElement1D> previousValues))
                            {
                                previousValues = new List<ResultElement1D>();
                                previousResults.Add(keyVal.Item1, previousValues);
                            }
                            previousValues.AddRange(reader.Where(x => selectedIndices.Contains(x.Result1D.First().LoadCaseIndex)));
                        }
                    }
                }
                // Load-case data is read once per reinforcement, with no case index and no
                // load-case filter.
                foreach (var keyVal in memberLoadCaseDatas)
                {
                    IEnumerable<DataElement1D> reader = GetDataReader(drdResult, keyVal.Item1, reinforcement);
                    if (reader != null)
                    {
                        if (!dataresults.TryGetValue(keyVal.Item1, out List<DataElement1D> values))
                        {
                            values = new List<DataElement1D>();
                            dataresults.Add(keyVal.Item1, values);
                        }
                        values.AddRange(reader);
                    }
                }
            }

            IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> results2D =
                new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
            List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>
                memberLC2DElements = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
            // Wall results use the same Total-only grouping as the beam results.
            var data2D = valueType.ResLCs2D
                .Where(c => c.Value.Item1 == ResultElement2DReader.ResultType.Total)
                .GroupBy(c => c.Value.Item1);
            foreach (var c in data2D)
            {
                var Type = c.Key;
                List<Tuple<string, int>> LCIds = new List<Tuple<string, int>>();
                foreach (var x in c)
                {
                    LCIds.Add(Tuple.Create(x.Key, x.Value.Item2));
                }
                Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> tuple = Tuple.Create(Type, (IList<Tuple<string, int>>)LCIds);
                memberLC2DElements.Add(tuple);
            }

            // Only Wall2D instances among the model's 2D walls are read. Unlike beam results, wall
            // results are not filtered by selectedIndices.
            foreach (Wall2D wall1D in model.GetWalls2D().OfType<Wall2D>())
            {
                foreach (var keyVal in memberLC2DElements)
                {
                    IEnumerable<ResultElement2D> readers = GetResultElement2DReader(drdResult, keyVal.Item1, wall1D, this.index);
                    if (readers != null)
                    {
                        if (!results2D.TryGetValue(keyVal.Item1, out List<ResultElement2D> values))
                        {
                            values = new List<ResultElement2D>();
                            results2D.Add(keyVal.Item1, values);
                        }
                        values.AddRange(readers);
                    }
                    // Same earlier-case read as for beams, at the local index instead of
                    // this.index.
                    if (index > -1 && index < this.index)
                    {
                        readers = GetResultElement2DReader(drdResult, keyVal.Item1, wall1D, index);
                        if (readers != null)
                        {
                            if (!previousResults2D.TryGetValue(keyVal.Item1, out List<ResultElement2D> previousValues))
                            {
                                previousValues = new List<ResultElement2D>();
                                previousResults2D.Add(keyVal.Item1, previousValues);
                            }
                            previousValues.AddRange(readers);
                        }
                    }
                }
            }

            // When the earliest case is the current one, the previous dictionaries point to the
            // same objects as the current ones, so CollectMinMaxValues sees identical data in
            // both. When no earlier case exists they stay null.
            if (index == this.index)
            {
                previousResults = results;
                previousResults2D = results2D;
            }
            // resultType is tested with ?. here as above, so a linear result gives no calculation case.
            IDRCalcCase calculationCase = resultType?.CalcCase;
            // Previous results arrive in one of three states. They are null for a linear result or
            // when no earlier case exists, the same objects as the current results when the
            // earliest case is the current one, or separately read dictionaries from the earlier
            // case.
            return CollectMinMaxValues(reinforcements, results2D, results, previousResults2D, previousResults, dataresults, valueType, calculationCase, drdResult, selectedIndices);
        }
    }
}
