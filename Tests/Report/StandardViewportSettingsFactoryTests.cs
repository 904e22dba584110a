using System.Globalization;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Factories;
using Xunit;

namespace Tests.Report
{
    public class StandardViewportSettingsFactoryTests
    {
        // a report picture is named by what it shows ("Design_<view>", "Check_<check>", the check
        // seen in the 3D blocks view) and drawn in the report's culture; it is black and white when
        // the report setup says so, unless the caller asks otherwise
        [Fact]
        public void PicturesAreNamedByWhatTheyShow()
        {
            var culture = new CultureInfo("de-DE");
            var factory = new StandardViewportSettingsFactory(new ReportSetupData { GPictureWB = true }, culture);

            var design = factory.CreateDesign(ViewType.Top);
            var check = factory.CreateCheck("Stress", DisplayTypeMode.Edges, blackAndWhite: false);
            var named = factory.Create(ViewType.Front, "Gallery1");

            Assert.Equal(("Design_Top", ViewType.Top, true, DisplayTypeMode.Normal), (design.Name, design.ViewType, design.BlackAndWhite, design.DisplayTypeMode));
            Assert.Equal(("Check_Stress", ViewType.Blocks3D, false, DisplayTypeMode.Edges), (check.Name, check.ViewType, check.BlackAndWhite, check.DisplayTypeMode));
            Assert.Equal(("Gallery1", ViewType.Front, true), (named.Name, named.ViewType, named.BlackAndWhite));
            Assert.Same(culture, design.CultureInfo);
        }
    }
}
