/*
 * Reuses the shared fatigue table layout from FatigueTables, with one change: the weld thickness
 * column header comes from the AISC variant in FatigueTablesHelper.
 */
namespace PrideZa.Connections.Report.Tables.AISC;

using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;


internal class FatigueTablesAISC : FatigueTables
{
  public FatigueTablesAISC(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
    : base(analysisType, cultureInfo, connectionChecksResourceProvider)
  {
  }

  protected override HeaderSymbol GetWeldThicknessHeader() => FatigueTablesHelper.GetWeldThicknessHeaderAisc();
}
