using System.Collections.Generic;
using IdeaMidasCivilNXPlugin.Importers;
using MidasNX.Contracts.Models;
using Xunit;

namespace Tests.Links
{
    public class LoadCombinationImporterTests
    {
        private static Combination Item(string anal, string name) => new Combination { ANAL = anal, LCNAME = name, FACTOR = 1.0 };

        // a combination is imported as an envelope when any combination it holds, at any depth, is
        // an envelope (type 1); load cases and names not in the lookups don't count
        [Fact]
        public void AnEnvelopeNestedAtAnyDepthIsFound()
        {
            var inner = new CombinationDetail { NAME = "C", iTYPE = 1 };
            var middle = new CombinationDetail { NAME = "B", iTYPE = 0, vCOMB = { Item("CB", "C") } };
            var all = new Dictionary<string, CombinationDetail> { { "2", middle }, { "3", inner } };
            var byName = new Dictionary<string, string> { { "B", "2" }, { "C", "3" } };
            var outer = new List<Combination> { Item("ST", "DL"), Item("CB", "B") };

            // outer -> B (linear) -> C (envelope)
            Assert.True(LoadCombinationImporter.IsThereAnyEnvelopeCombi(outer, all, byName));

            // C linear: no envelope anywhere
            inner.iTYPE = 0;
            Assert.False(LoadCombinationImporter.IsThereAnyEnvelopeCombi(outer, all, byName));

            // an envelope named only as a load case ("ST") or not found by name is not followed
            inner.iTYPE = 1;
            Assert.False(LoadCombinationImporter.IsThereAnyEnvelopeCombi(new List<Combination> { Item("ST", "C"), Item("CB", "X") }, all, byName));
        }
    }
}
