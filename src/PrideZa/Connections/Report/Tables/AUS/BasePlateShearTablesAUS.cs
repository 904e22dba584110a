/*
 * Builds the AUS report table for base plate shear transfer, choosing one column layout for the
 * whole result list: shear lug or friction. GetBasePlatesShear inspects the results, registers
 * name, load case, force, resistance, utilization and status columns on the table manager
 * inherited from TablesBase, and returns that manager. Headers take their captions from the
 * resource provider captured in the constructor, and values are bound to result properties by
 * name.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionCheck;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PrideZa.Connections.Report.Tables.AUS;

/// <summary>
/// Implements ITableManagerProviderBasePlatesShear for AUS reports with no other state than the
/// resource provider.
/// </summary>
internal class BasePlateShearTablesAUS : TablesBase, ITableManagerProviderBasePlatesShear
{
    private IConnectionChecksResourceProvider _connectionChecksResourceProvider;
    public BasePlateShearTablesAUS(
        ConnectionHeaderData.AnalysisCheckType analysisType,
        CultureInfo cultureInfo,
        IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
        _connectionChecksResourceProvider = connectionChecksResourceProvider;
    }

    public ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults)
    {
        // A single result that transfers shear by a lug switches the whole table to the lug
        // layout, so a mixed list still gets one layout; an empty list gives false and the
        // friction layout, and a null list throws in Any.
        var isShearForceTransferedbyShearLug = basePlateShearResults.Any(x => x.ShearForceTransferMethod.IsShearForceTransferedByShearLug());
        if (isShearForceTransferedbyShearLug)
        {
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Item), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", String));
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Loads), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", String));
            // Lug layout: the design shear on the lug, then the two areas, then the concrete
            // bearing (Pbr) and breakout (Vcb) resistances it is checked against.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*"), "ShearLugForceAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ShearLugForce", DecimalFractions));
            // Both areas use the area converter rather than a force format, so they follow the
            // current area units of the report.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "sl"), "AslAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ShearLugProjectionArea", pllc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "vc"), "AvcAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("AvcConeBreakoutArea", pllc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "b"), "ConcreteBearingCapacity", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Pbr", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "ce"), "ShearLugBreakout", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vcb", DecimalFractions));
            // The utilization header here is the literal key "Utilization", not the nameof form
            // used in the friction layout.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheck", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Status), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", Status));
        }
        else
        {
            // Friction layout: design shear V against friction resistance Vr, with the compressive
            // force Nsd and the friction coefficient shown alongside.
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Item), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", String));
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Loads), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", String));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*"), "BasePlateVAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("V", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N*", "c"), "BasePlateNcAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Nsd", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "f"), "BasePlateVrAUS", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vr", DecimalFractions));
            // The coefficient uses DynamicCoefficient rather than DecimalFractions, the only
            // column in this file with that formatter.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("μ"), "FrictionCoeffTT", _connectionChecksResourceProvider, TableType.MainTable), new ColValue("FrictionCoefficient", DynamicCoefficient));
            // Both layouts end with UnityCheck as a percentage and CheckStatus, so those property
            // names must exist on every result row.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), nameof(Properties.ConnectionChecksHtmlResources.Utilization), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheck", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColNameHead(nameof(Properties.ConnectionChecksHtmlResources.Status), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", Status));
        }

        // Returns the inherited manager holding whichever layout was registered above.
        return RepTabMan;
    }
}
