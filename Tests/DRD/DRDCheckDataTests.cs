using System.Collections.Generic;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using Xunit;

namespace Tests.DRD
{
    public class DRDCheckDataTests
    {
        // a check matches another only with the same combination and the same, non-null reference
        [Fact]
        public void ChecksMatchOnCombinationAndReference()
        {
            var comparer = new OneCheckComparer();
            OneCheck Check(PredefinedCheckCombination c, string reference) =>
                new OneCheck { PredefinedCheckCombination = c, CheckReference = reference, CheckName = "n" };

            var a = Check(PredefinedCheckCombination.C09, "7.3.1");
            Assert.True(comparer.Equals(a, Check(PredefinedCheckCombination.C09, "7.3.1")));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(Check(PredefinedCheckCombination.C09, "7.3.1")));
            Assert.False(comparer.Equals(a, Check(PredefinedCheckCombination.C10, "7.3.1")));
            Assert.False(comparer.Equals(a, Check(PredefinedCheckCombination.C09, "7.4")));
            Assert.False(comparer.Equals(Check(PredefinedCheckCombination.C09, null), Check(PredefinedCheckCombination.C09, null)));
        }

        // copying a nonconformity result: base fields and own fields are taken, the list of item
        // names is a new list, a missing one becomes empty
        [Fact]
        public void NonconformityCopyOwnsItsItemNames()
        {
            var from = new NonconformityResData { Name = "N1", CheckValue = 0.8, LimitCheckValue = 1, Description = "d", Severity = 2, PresentInNoncTable = true, ItemNames = new List<string> { "W1" } };
            var to = new NonconformityResData();
            NonconformityResData.Copy(from, to);
            from.ItemNames.Add("W2");
            Assert.Equal(("N1", 0.8, 1.0, "d", 2, true), (to.Name, to.CheckValue, to.LimitCheckValue, to.Description, to.Severity, to.PresentInNoncTable));
            Assert.Equal(new[] { "W1" }, to.ItemNames);

            NonconformityResData.Copy(new NonconformityResData(), to);
            Assert.Empty(to.ItemNames);
        }
    }
}
