using System.Globalization;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.Report
{
    public class MaterialsTests
    {
        private static MaterialData Of(string name, MaterialType type) => new MaterialData { IdMprl = new MaterialMprlData { Name = name, Type = type } };

        private static string Build(SectionType sectionType, params MaterialData[] materials) =>
            new Materials(new ConnectionChecksResourceProvider(CultureInfo.InvariantCulture), materials, null, sectionType).BuildAsync(default).Result;

        // the materials chapter lists the steel grades on one row and the concretes on another, each
        // in the project's order, comma separated and HTML-encoded; inside an item it is a level-3
        // chapter, in the project part a level-1 one
        [Fact]
        public void SteelAndConcreteAreListedOnTheirOwnRows()
        {
            string html = Build(SectionType.Nested, Of("S355", MaterialType.Steel), Of("C30/37", MaterialType.Concrete), Of("S235 <JR>", MaterialType.Steel));

            Assert.Contains("<h3 id=\"Materials\">MaterialCaption</h3>", html);
            Assert.Matches("Steel.*S355, S235 &lt;JR&gt;<", html);
            Assert.Matches("Concrete.*C30/37<", html);
            Assert.Contains("<h1 id=\"Materials\">", Build(SectionType.TopLevel, Of("S355", MaterialType.Steel)));
        }

        // with neither steel, concrete nor bolts there is no chapter at all (other materials, timber
        // say, are not listed)
        [Fact]
        public void NothingToListGivesNoChapter()
        {
            Assert.Equal(string.Empty, Build(SectionType.TopLevel));
            Assert.Equal(string.Empty, Build(SectionType.TopLevel, Of("GL24h", MaterialType.Timber)));
        }
    }
}
