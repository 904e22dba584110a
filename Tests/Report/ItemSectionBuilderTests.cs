using System;
using System.Globalization;
using System.Threading;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Builders;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.Report
{
    public class ItemSectionBuilderTests
    {
        // an item's part of the report is its sections' text one after another, in the order they
        // were added; a section with nothing to say adds nothing; a cancelled report stops
        [Fact]
        public void SectionsAreJoinedInOrderAndCancellingStops()
        {
            var texts = new ConnectionChecksResourceProvider(CultureInfo.InvariantCulture);
            var materials = new Materials(texts, new[] { new MaterialData { IdMprl = new MaterialMprlData { Name = "S355", Type = MaterialType.Steel } } }, null, SectionType.Nested);
            var check = new CheckHeader(texts, new CheckResultsData());
            var noCheck = new CheckHeader(texts, null);
            var builder = ItemSectionBuilder.Create().AddSection(check).AddSection(noCheck).AddSection(materials);

            string html = builder.BuildAsync(CancellationToken.None).Result;

            string checkHtml = check.BuildAsync(default).Result;
            Assert.Equal(checkHtml + materials.BuildAsync(default).Result, html);
            Assert.Contains("id=\"CheckHeader\"", checkHtml);
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            Assert.ThrowsAny<OperationCanceledException>(() => builder.BuildAsync(cancelled.Token).GetAwaiter().GetResult());
        }
    }
}
