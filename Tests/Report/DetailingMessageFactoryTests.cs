using System;
using System.Collections.Generic;
using System.Reflection;
using CI.Connections.Data.Detailing;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using Xunit;

namespace Tests.Report
{
    public class DetailingMessageFactoryTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        private class Checks
        {
            public bool Satisfied;
            public int ConnectorID { get; set; }
            public IList<IDetailingCheck> Results { get; } = new List<IDetailingCheck>();
            public bool AreAllDetailingChecksSatisfying() => Satisfied;
        }

        private sealed class BoltChecks : Checks, IDetailingChecksBolt { }

        private sealed class AnchorChecks : Checks, IDetailingChecksAnchor { }

        // a bolt result reports its bolt checks; with none it falls back to its anchor checks; with
        // neither it is refused; satisfied checks give no section, others a "Detailing" section
        [Fact]
        public void BoltChecksComeFirstThenAnchorChecks()
        {
            var bolt = new BoltCheckResData { DetailingChecksBolt = new BoltChecks { Satisfied = true }, DetailingChecksAnchor = new AnchorChecks() };
            Assert.Equal(string.Empty, DetailingMessageFactory.GenerateDetailingMessage(bolt, null, S));

            bolt.DetailingChecksBolt = null;
            Assert.Contains("<h5>Detailing</h5>", DetailingMessageFactory.GenerateDetailingMessage(bolt, null, S));

            bolt.DetailingChecksAnchor = null;
            Assert.Throws<InvalidOperationException>(() => DetailingMessageFactory.GenerateDetailingMessage(bolt, null, S));
        }

        // the connector a message names: "<Bolt> B3", "<Anchor> A7" (label and id without a space);
        // the messages themselves need the WPF unit converters, so the namer is called directly
        [Theory]
        [InlineData(true, "Bolt B3")]
        [InlineData(false, "Anchor A7")]
        public void ConnectorIsNamedByItsLabelAndId(bool isBolt, string expected)
        {
            Checks checks = isBolt ? new BoltChecks { ConnectorID = 3 } : new AnchorChecks { ConnectorID = 7 };
            var name = typeof(DetailingMessageFactory).GetMethod("GetConnectorName", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal(expected, name.Invoke(null, new object[] { checks, S }));
        }
    }
}
