// Stands in for a running MIDAS NX answering through IMidasNXClient (host program, not rebuilt):
// a plain in-memory model that a test fills with sections, materials, load cases, combinations
// and force table rows, and that answers the client calls from what it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using MidasNX.Contracts.Interfaces;

namespace MidasNX.Contracts.Models
{
    public class MidasNXModelClient : IMidasNXClient
    {
        public Dictionary<string, Section> Sections { get; } = new Dictionary<string, Section>();

        public Dictionary<string, Material> Materials { get; } = new Dictionary<string, Material>();

        public Dictionary<string, StaticLoadCase> StaticLoadCases { get; } = new Dictionary<string, StaticLoadCase>();

        public Dictionary<string, CombinationDetail> GeneralCombinations { get; } = new Dictionary<string, CombinationDetail>();

        /// <summary>Force table rows by table type; a request gets the rows of its table whose
        /// "Elem" column is among the elements asked for (a row without that column always comes).</summary>
        public Dictionary<TableTypeEnum, List<Dictionary<string, string>>> ForceRows { get; } = new Dictionary<TableTypeEnum, List<Dictionary<string, string>>>();

        public Section GetSection(string id) => Find(Sections, id, "section");

        public Material GetMaterial(string id) => Find(Materials, id, "material");

        public StaticLoadCase GetStaticLoadCase(string id) => Find(StaticLoadCases, id, "static load case");

        public Dictionary<string, StaticLoadCase> GetStaticLoadCases() => new Dictionary<string, StaticLoadCase>(StaticLoadCases);

        public Dictionary<string, string> GetStaticLoadCasesByName() => StaticLoadCases.ToDictionary(x => x.Value.NAME, x => x.Key);

        public CombinationDetail GetGeneralCombination(string id) => Find(GeneralCombinations, id, "combination");

        public Dictionary<string, CombinationDetail> GetGeneralCombinations() => new Dictionary<string, CombinationDetail>(GeneralCombinations);

        public Dictionary<string, string> GetGeneralCombinationsByName() => GeneralCombinations.ToDictionary(x => x.Value.NAME, x => x.Key);

        public ForceTable GetBeamForce(ForceRequest request)
        {
            var table = new ForceTable();
            ForceRequestOverview overview = request?.Argument;
            if (overview == null || !ForceRows.TryGetValue(overview.TABLE_TYPE, out List<Dictionary<string, string>> rows))
            {
                return table;
            }

            HashSet<string> elements = overview.NODE_ELEMS?.KEYS == null ? null : new HashSet<string>(overview.NODE_ELEMS.KEYS);
            foreach (Dictionary<string, string> row in rows)
            {
                if (Matches(row, "Elem", elements))
                {
                    table.Data.Add(new Dictionary<string, string>(row));
                }
            }

            return table;
        }

        private static bool Matches(Dictionary<string, string> row, string column, HashSet<string> wanted)
        {
            return wanted == null || !row.TryGetValue(column, out string value) || wanted.Contains(value);
        }

        private static T Find<T>(Dictionary<string, T> items, string id, string what)
        {
            if (id != null && items.TryGetValue(id, out T item))
            {
                return item;
            }

            throw new KeyNotFoundException($"The model holds no {what} with id '{id}'.");
        }
    }
}
