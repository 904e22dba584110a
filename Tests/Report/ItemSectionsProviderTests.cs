using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using Xunit;

namespace Tests.Report
{
    public class ItemSectionsProviderTests
    {
        // a report kind and its analysis choose the item's sections, the user's settings trim them: a
        // detailed stress report checks the welds and the node's balance, a fire report adds its fire
        // settings, a picture switched off is left out; a brief check has no item sections, and the
        // combined detailed and no-pictures kind is refused by name
        [Fact]
        public void ReportKindAndAnalysisChooseTheSections()
        {
            var provider = new ItemSectionsProvider();
            var setup = new ReportSetupData { GPictureAxo = false };

            var stress = provider.GetSections(setup, TypeReport.Detailed, ConnectionHeaderData.AnalysisCheckType.eStress).ToList();
            Assert.Contains(ItemSection.CheckWelds, stress);
            Assert.Contains(ItemSection.UnbalancedForces, stress);
            Assert.DoesNotContain(ItemSection.DesignImageIsometric, stress);
            Assert.DoesNotContain(ItemSection.FireDesignSettings, stress);

            var fire = provider.GetSections(setup, TypeReport.Detailed, ConnectionHeaderData.AnalysisCheckType.eFireResistance).ToList();
            Assert.Contains(ItemSection.FireDesignSettings, fire);

            Assert.Empty(provider.GetSections(setup, TypeReport.BriefCheck, ConnectionHeaderData.AnalysisCheckType.eStress));
            Assert.Throws<NotImplementedException>(() => provider.GetSections(setup, TypeReport.Detailed | TypeReport.NoPictures, ConnectionHeaderData.AnalysisCheckType.eStress));
        }
    }
}
