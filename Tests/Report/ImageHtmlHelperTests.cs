using PrideZa.Connections.Report.Sections;
using Xunit;

namespace Tests.Report
{
    public class ImageHtmlHelperTests
    {
        // a centred caption stays in the centring block, any other follows it; the caption is
        // encoded and a blank one is left out
        [Fact]
        public void CaptionSitsInsideTheCentringOnlyWhenCentred()
        {
            string centred = ImageHtmlHelper.BuildHtmlOutput("A & B", "img.png", TextAlignment.Center);
            string left = ImageHtmlHelper.BuildHtmlOutput("A & B", "img.png", TextAlignment.Left);

            Assert.Contains("<span>A &amp; B</span>\r\n</div> <br />".Replace("\r\n", System.Environment.NewLine), centred);
            Assert.True(left.IndexOf("</div>") < left.IndexOf("<span>A &amp; B</span>"));
            Assert.DoesNotContain("<span>", ImageHtmlHelper.BuildHtmlOutput(" ", "img.png", TextAlignment.Center));
        }

        // the legend image goes into a second cell only when given
        [Fact]
        public void LegendCellOnlyWithLegendImage()
        {
            Assert.Contains("Legend", ImageHtmlHelper.BuildHtmlOutputInTable("T", "a.png", "legend.png"));
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(ImageHtmlHelper.BuildHtmlOutputInTable("T", "a.png", ""), "<td").Count);
        }
    }
}
