using DRDModeler.DRDPlugIn.DRDPlugIn.Report;
using DRDModeler.Report.HtmlReport.Chapters;
using Xunit;

namespace Tests.DRD
{
    public class DRDReportRowTests
    {
        private static string Icon(bool? calculated, double value, bool notAllLoad = false) =>
            new HeaderDataVM(new DRDHeaderData
            {
                Name = "W1", IsCalculated = calculated, CheckValue = value, LimitCheckValue = 1.0, NotAppliedAllLoad = notAllLoad,
            }).CheckValue;

        // header status icon: not calculated (null or false) -> query icon 37; value within 1e-5
        // over the limit -> OK 34, or warning 36 when not all loads were applied; above -> not OK 35
        [Fact]
        public void HeaderIconFollowsCalculationAndLimit()
        {
            Assert.Equal("<img src=\"onebit_37.png\"/>", Icon(null, 0.5));
            Assert.Equal("<img src=\"onebit_37.png\"/>", Icon(false, 0.5));
            Assert.Equal("<img src=\"onebit_34.png\"/>", Icon(true, 1.000005));
            Assert.Equal("<img src=\"onebit_36.png\"/>", Icon(true, 0.5, notAllLoad: true));
            Assert.Equal("<img src=\"onebit_35.png\"/>", Icon(true, 1.1));
        }
    }
}
