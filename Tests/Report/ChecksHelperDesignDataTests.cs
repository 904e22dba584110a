using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Sections;
using Xunit;

namespace Tests.Report
{
    public class ChecksHelperDesignDataTests
    {
        private static BoltCheckResData Bolt(int id, string assembly) => new BoltCheckResData { Id = id, BoltAssemblyName = assembly };

        // the design data table of bolts and anchors shows each assembly once: its first row, in order
        [Fact]
        public void DesignDataKeepsTheFirstRowOfEachAssembly()
        {
            var rows = new List<BoltCheckResData> { Bolt(1, "M16 8.8"), Bolt(2, "M20 8.8"), Bolt(3, "M16 8.8"), Bolt(4, "M20 10.9") };

            Assert.Equal(new[] { 1, 2, 4 }, ChecksHelper.GetDesignDataResults(rows).Select(r => r.Id));
        }

        // the anchors are reported as tensioned and compressed only when both sets hold results
        [Fact]
        public void AnchorsAreTensionedAndCompressedOnlyWithBothSets()
        {
            var one = new Dictionary<int, BoltCheckResData> { [1] = Bolt(1, "M24") };
            var none = new Dictionary<int, BoltCheckResData>();

            Assert.True(new CheckResultsData { BoltsAnchor = one, BoltsAnchorCompression = one }.AreAnchorsTensionedAndCompressed());
            Assert.False(new CheckResultsData { BoltsAnchor = one, BoltsAnchorCompression = none }.AreAnchorsTensionedAndCompressed());
            Assert.False(new CheckResultsData { BoltsAnchor = one }.AreAnchorsTensionedAndCompressed());
            Assert.False(new CheckResultsData { BoltsAnchorCompression = one }.AreAnchorsTensionedAndCompressed());
            Assert.False(((CheckResultsData)null).AreAnchorsTensionedAndCompressed());
        }
    }
}
