using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using CI.Common.Log;
using PrideZa.Connections.Report.Properties;

namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Provides project data structures needed for report data.
/// </summary>
public static class ConnectionReportSelectorHelper
{
    /// <summary>
    /// Gets list of connections ids that will be generated.
    /// </summary>
    /// <param name="data">Data contract with connections.</param>
    /// <param name="reportRange">Report range of connections.</param>
    /// <param name="actualConnectionId">Connection id of current connection.</param>
    public static IEnumerable<Guid> GetConnectionsForReport(
        ConDataContract data,
        ReportSetupData.eReportRange reportRange,
        Guid actualConnectionId)
    {
        IEnumerable<ConnData> items;
        switch (reportRange)
        {
            case ReportSetupData.eReportRange.SelectedConnections:
                // Selected connections are those with the report flag set in their header.
                items = data.Connections.Values.Where(c => c.Header.IsReportON);
                break;
            case ReportSetupData.eReportRange.ActualConnection:
                items = data.Connections.Values.Where(c => c.Header.ConnectionID == actualConnectionId);
                break;
            case ReportSetupData.eReportRange.ProjectFile:
                items = data.Connections.Values;
                break;
            default:
                // An unknown range yields no connections instead of throwing.
                items = Array.Empty<ConnData>();
                break;
        }

        // The IDs are evaluated lazily, so a change to data.Connections before enumeration changes
        // the result.
        return items.Select(c => c.Header.ConnectionID);
    }
}
