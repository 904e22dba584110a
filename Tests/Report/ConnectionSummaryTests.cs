using System;
using System.Threading;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using Xunit;

namespace Tests.Report
{
    public class ConnectionSummaryTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        private static string Build(ConnectionHeaderData header, TypeReport type) =>
            new ConnectionSummary(new Texts(), header, type).BuildAsync(CancellationToken.None).Result;

        private static string Table(params string[] rows) =>
            "<table class=\"nogrid\">" + Environment.NewLine + string.Concat(Array.ConvertAll(rows, r => r + Environment.NewLine)) + "</table>" + Environment.NewLine;

        // a calculation note leaves out name and description; capacity analysis gets "/ " and the
        // equilibrium caption; other reports open with the name (first cell 30% wide), all HTML-encoded
        [Fact]
        public void RowsFollowReportTypeAndAnalysis()
        {
            var capacity = new ConnectionHeaderData { Name = "x", AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.Capacity, CheckEquilibrium = true };
            Assert.Equal(Table("<tr><td>Analysis</td><td>AnalysisType_StresStrain/ AnalysisTypeEquilibrium</td></tr>"), Build(capacity, TypeReport.CalcNote));

            var stiffness = new ConnectionHeaderData { Name = "A&B", Description = "d", AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.Stiffness };
            Assert.Equal(Table("<tr><td style=\"width: 30%\">Name</td><td>A&amp;B</td></tr>", "<tr><td>Description</td><td>d</td></tr>",
                "<tr><td>Analysis</td><td>AnalysisType_Stiffness</td></tr>"), Build(stiffness, TypeReport.Detailed));
        }
    }
}
