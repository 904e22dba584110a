using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Sections;
using Xunit;

namespace Tests.Report
{
    public class ReportSectionFilterTests
    {
        private static readonly ItemSection[] Sections =
        {
            ItemSection.CheckSummary, ItemSection.DesignImageIsometric, ItemSection.DesignImageTop,
            ItemSection.BillOfMaterialTables, ItemSection.BillOfMaterialTablesAndImages, ItemSection.CostEstimation,
        };

        // sections with a setting of their own follow it, the others stay; the bill of material comes
        // as tables alone or as tables with images, never both
        [Fact]
        public void SectionsFollowTheirSettingsAndOneBillOfMaterialIsKept()
        {
            var tablesOnly = new ReportSetupData { GPictureAxo = true, Bom = true };
            Assert.Equal(new[] { ItemSection.CheckSummary, ItemSection.DesignImageIsometric, ItemSection.BillOfMaterialTables },
                ReportSectionFilter.FilterSections(Sections, tablesOnly).ToArray());

            var withImages = new ReportSetupData { GPictureXY = true, Bom = true, BomDrawing = true, CostEstimation = true };
            Assert.Equal(new[] { ItemSection.CheckSummary, ItemSection.DesignImageTop, ItemSection.BillOfMaterialTablesAndImages, ItemSection.CostEstimation },
                ReportSectionFilter.FilterSections(Sections, withImages).ToArray());

            // drawings without the bill itself: neither
            Assert.Equal(new[] { ItemSection.CheckSummary },
                ReportSectionFilter.FilterSections(Sections, new ReportSetupData { BomDrawing = true }).ToArray());
        }
    }
}
