using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using Xunit;

namespace Tests.Report
{
    public class FatigueReportSectionsTests
    {
        // the anchors section writes its own fatigue table in a fatigue analysis, as the bolts section
        // does, so a detailed fatigue report lists the anchors after the bolts
        [Fact]
        public void DetailedFatigueReportChecksTheAnchors()
        {
            var sections = new ItemSectionsProvider().GetSections(new ReportSetupData(), TypeReport.Detailed, ConnectionHeaderData.AnalysisCheckType.Fatigue).ToList();

            Assert.Contains(ItemSection.CheckAnchors, sections);
            Assert.Equal(sections.IndexOf(ItemSection.CheckBolts) + 1, sections.IndexOf(ItemSection.CheckAnchors));
        }
    }
}
