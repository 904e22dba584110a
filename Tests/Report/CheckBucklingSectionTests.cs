using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Builders;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using Xunit;
using Kind = ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType;

namespace Tests.Report
{
    // the buckling chapter of a connection's detailed report: the table (CheckBuckling) and the
    // picture of the critical mode (CheckBucklingImage)
    public class CheckBucklingSectionTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        // a detailed report of a stress analysis (the kind a new connection is checked by) lists
        // both buckling sections; a stress analysis reports no buckling, so both add nothing, even
        // when the results hold a mode, and neither may fail the report
        [Fact]
        public void StressReportBuildsItsBucklingSectionsEmpty()
        {
            var results = new CheckResultsData { Bucklings = new Dictionary<int, BucklingCheckData> { [1] = new BucklingCheckData { LoadCase = "LE1", LoadCaseId = 1, ShapeInx = 1, BuckligLoadCoefficient = 12.5 } } };
            var sections = new ItemSectionsProvider().GetSections(new ReportSetupData(), TypeReport.Detailed, Kind.eStress)
                .Where(s => s == ItemSection.CheckBuckling || s == ItemSection.CheckBucklingImage).ToList();
            Assert.Equal(new List<ItemSection> { ItemSection.CheckBuckling, ItemSection.CheckBucklingImage }, sections);

            // made as the report's section factory makes them for these two items
            var builder = ItemSectionBuilder.Create();
            foreach (ItemSection item in sections)
            {
                builder.AddSection(item == ItemSection.CheckBuckling
                    ? new CheckBuckling(CultureInfo.InvariantCulture, new Texts(), results, Kind.eStress, null)
                    : new CheckBucklingImage("FirstBucklingMode", null, null, null, results, Kind.eStress, null, null, null, null, null, null, null, null));
            }

            Assert.Equal(string.Empty, builder.BuildAsync(CancellationToken.None).Result);
        }
    }
}
