/*
 * Holds the shared state of the Hong Kong weld tables: the resource provider and a detailing flag.
 * Both are taken once when the object is built.
 */
using System.Globalization;

using GALVENO.UI.Common.Converters;

using ConnectionBasicTypes;

using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;

using CI.Common.UnitConverters;

using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.Connections.Report.Tables.HK
{
  internal partial class WeldTablesHK : TablesBase, ITableManagerProviderWelds
  {
    IConnectionChecksResourceProvider resourceProvider;

    /// <summary>
    /// Copied as a bool, so later changes to the settings object do not reach this instance.
    /// </summary>
    private readonly bool isDetailing;

    public WeldTablesHK(AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelHKG steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
      // Every object on the settings chain must be non-null here, or construction throws
      // NullReferenceException.
      this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
    }
  }
}
