using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.Connections.Report.Helpers;
using Xunit;

namespace Tests.Report
{
    public class ConnectionReportSelectorHelperTests
    {
        private static ConnData Connection(Guid id, bool inReport) => new ConnData { Header = new ConnectionHeaderData { ConnectionID = id, IsReportON = inReport } };

        // the report range picks the connections reported: the current one, those marked for the
        // report, or the whole project
        [Fact]
        public void RangePicksTheConnectionsReported()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            var data = new ConDataContract { Connections = new Dictionary<int, ConnData> { [1] = Connection(a, true), [2] = Connection(b, false), [3] = Connection(c, true) } };

            Assert.Equal(new[] { b }, ConnectionReportSelectorHelper.GetConnectionsForReport(data, ReportSetupData.eReportRange.ActualConnection, b));
            Assert.Equal(new[] { a, c }, ConnectionReportSelectorHelper.GetConnectionsForReport(data, ReportSetupData.eReportRange.SelectedConnections, b));
            Assert.Equal(new[] { a, b, c }, ConnectionReportSelectorHelper.GetConnectionsForReport(data, ReportSetupData.eReportRange.ProjectFile, b));
            Assert.Empty(ConnectionReportSelectorHelper.GetConnectionsForReport(data, (ReportSetupData.eReportRange)99, b));
        }
    }
}
