using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using Xunit;

namespace Tests.Report
{
    public class SummaryTableRowTests
    {
        // total-result and allowed-value rows only inform: they carry no pass/fail status; check rows
        // keep the status of their check
        [Theory]
        [InlineData(SummaryCheckResData.Context.TotResultShear, null)]
        [InlineData(SummaryCheckResData.Context.TotResultTensile, null)]
        [InlineData(SummaryCheckResData.Context.AllowedTensionDisplay, null)]
        [InlineData(SummaryCheckResData.Context.AllowedCompressionDisplay, null)]
        [InlineData(SummaryCheckResData.Context.AllowedShearDisplay, null)]
        [InlineData(SummaryCheckResData.Context.AllowedBendingDisplay, null)]
        [InlineData(SummaryCheckResData.Context.Bolt, false)]
        [InlineData(SummaryCheckResData.Context.Plate, true)]
        public void InformativeRowsHaveNoStatus(SummaryCheckResData.Context context, bool? expected)
        {
            var result = new SummaryCheckResData { CheckContext = context, CheckStatus = context == SummaryCheckResData.Context.Plate };

            Assert.Equal(expected, new SummaryTableRow(CultureInfo.InvariantCulture, result).CheckStatus);
        }
    }
}
