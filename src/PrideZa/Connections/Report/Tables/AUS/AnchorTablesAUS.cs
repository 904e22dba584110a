/*
 * Builds the AUS report table layout for anchor checks by registering columns on the table manager
 * inherited from TablesBase. The constructor captures the resource providers, the anchorage view
 * factory and the detailing flag from the steel settings. GetAnchors then picks either the shared
 * fatigue layout or a static layout whose main-table and design-data columns depend on the base
 * plate contact type found in the results. Each column pairs a header with a value: the header is
 * a resource caption, or a symbol with a code reference; the value is bound by property name to a
 * result row and formatted by a formatter from the base class.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
namespace PrideZa.Connections.Report.Tables.AUS;

/// <summary>
/// Implements ITableManagerProviderAnchors for AUS; GetAnchors writes into the RepTabMan inherited
/// from TablesBase and does not build a manager of its own.
/// </summary>
internal class AnchorTablesAUS : TablesBase, ITableManagerProviderAnchors
{
    /// <summary>
    /// Source of the localized captions passed to every column header, in both the fatigue and the
    /// static layout.
    /// </summary>
    private IConnectionChecksResourceProvider _connectionChecksResourceProvider;
    /// <summary>
    /// Holds the code-reference texts looked up by keys such as Anchor_Pullout; only the static
    /// layout reads it, yet GetAnchors requires it in both layouts.
    /// </summary>
    private ResourceManager _codeReferenceManager;
    /// <summary>
    /// Supplies the visible properties derived from the anchor results; the fatigue layout does not
    /// use it.
    /// </summary>
    private IAnchorageViewFactory _anchorageViewFactory;
    /// <summary>
    /// Captured once at construction and passed only to the detailing column.
    /// </summary>
    private readonly bool isDetailing;
    public AnchorTablesAUS(
        ConnectionHeaderData.AnalysisCheckType analysisType,
        CultureInfo cultureInfo,
        SteelAUS steelSettings,
        IConnectionChecksResourceProvider connectionChecksResourceProvider,
        ResourceManager codeReferenceManager,
        IAnchorageViewFactory anchorageViewFactory
        ) : base(analysisType, cultureInfo)
    {
        _connectionChecksResourceProvider = connectionChecksResourceProvider;
        _codeReferenceManager = codeReferenceManager;
        _anchorageViewFactory = anchorageViewFactory;
        // The flag is read once here and the settings object is not kept, so later changes to the
        // settings don't reach this instance; a null link anywhere in this chain throws at
        // construction.
        isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
    }

    public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
    {
        // Checked before either branch, so a missing code-reference manager fails even for fatigue
        // analysis, where it is never read, and fails before any column is registered.
        if (_codeReferenceManager == null) throw new ArgumentNullException("codeReferenceManager");

        // Fatigue analysis replaces the whole static layout below with the shared bolt/anchor
        // fatigue columns, and no visible properties are set in that case.
        if (IsAnalysisTypeFAT)
        {
            FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, _connectionChecksResourceProvider);
        }
        else
        {
            // The view properties are computed from the same results and handed to the manager
            // before any column is registered.
            RepTabMan.SetVisibleProperties(_anchorageViewFactory.GetViewProperties(anchorResults));

            // Main-table columns are registered in this order: identification, design actions,
            // concrete resistances, utilizations, detailing and status; each ColValue string must
            // match a property name on the result rows.
            RepTabMan.RegCol(new ColNameHead(nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.Item), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", String));
            RepTabMan.RegCol(new ColNameHead(nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.Loads), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", String));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N*", "tf"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.BoltTensionForce), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.BoltShearForce), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M*"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.BendingMoment), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltMomentForce", DecimalFractionsMoment));

            // Concrete resistance headers use the overload that takes the code-reference manager
            // and a reference key with an empty argument list; the next three follow the same
            // pattern with their own keys.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "Rk,c"), "AUS_Anchors_Nrkc", _codeReferenceManager, "Anchor_TensionBreakout", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConeBreakoutResistance", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "Rk,p"), "AUS_Anchors_Nrkp", _codeReferenceManager, "Anchor_Pullout", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcretePullOutResistance", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "Rk,cb"), "AUS_Anchors_Nrkcb", _codeReferenceManager, "Anchor_Blowout", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("ConcreteEdgeFailureResistance", DecimalFractions));
            // With mortar contact the steel shear resistance appears here as the lever-arm value;
            // the non-gap design-data branch below then leaves out the plain steel shear row, so
            // only one of the two is shown.
            if (TablesHelper.IsBasePlateContactTypeMortar(anchorResults))
            {
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,s,M"), "AnchorShearResistanceAUS", _codeReferenceManager, "Anchor_Shear_LeverArm", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("BoltShearResistanceAnchorLeverArm", DecimalFractions));
            }
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,c"), "AUS_Anchors_Vrkc", _codeReferenceManager, "Anchor_ShearBreakout", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcreteShearBreakOutResistance", DecimalFractions));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,cp"), "AUS_Anchors_Vrkcp", _codeReferenceManager, "Anchor_Pryout", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcretePryOutfailureResistance", DecimalFractions));
            // The utilization columns use the percent formatter, unlike the force columns above,
            // which use DecimalFractions.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.UtilizationTens), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTensionMax", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.UtilizationShear), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.UtilizationTensShearUTTS), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.UtilizationTensShearSteel), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShearSteel", DecimalFractionsPercent));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,c"), nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.UtilizationTensShearConcrete), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShearConcrete", DecimalFractionsPercent));
            // The only column registered through RegBaseCol, and the only one that receives the
            // detailing flag captured in the constructor.
            RepTabMan.RegBaseCol(new ColNameHead(nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.Detailing), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", YesNo), isDetailing);
            RepTabMan.RegCol(new ColNameHead(nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.Status), _connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", Status));

            // Notes
            RepTabMan.RegCol(new ColNameHead(nameof(Connections.Report.Properties.ConnectionChecksHtmlResources.GradeCaption), _connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", String));
            // A gap contact lists the stand-off anchor's tension, shear and bending resistances;
            // the other branch lists tension and, without mortar, steel shear. Both branches bind
            // BoltTensionResistance, and only the symbol and code reference differ.
            if (TablesHelper.IsBasePlateContactTypeGap(anchorResults))
            {
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "t"), "StandOffAnchorTensileResistance", _codeReferenceManager, "StandOffTension", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltTensionResistance", DecimalFractions));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "w"), "StandOffAnchorShearResistance", _codeReferenceManager, "StandOffShear", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltShearResistanceAnchor", DecimalFractions));
                // MomentResistance uses the moment formatter, matching the bending moment column
                // in the main table.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;M", "s"), "StandOffAnchorBendingResistance", _codeReferenceManager, "StandOffBending", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("MomentResistance", DecimalFractionsMoment));
            }
            else
            {
                // Same value as the stand-off tension row, shown with the plain anchor tension
                // reference when there is no gap.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "tf"), "AnchorTensionResistanceAUS", _codeReferenceManager, "Anchor_Tension", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltTensionResistance", DecimalFractions));
                if (!TablesHelper.IsBasePlateContactTypeMortar(anchorResults)) // is Mortar then is not in resucts Boltshearresitance row
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,s"), "AnchorShearResistanceAUS", _codeReferenceManager, "Anchor_Shear", Array.Empty<string>(), _connectionChecksResourceProvider, TableType.DesignData),
                        new ColValue("BoltShearResistanceAnchor", DecimalFractions));
                }
            }
        }

        // Returns the inherited manager that the registrations above filled.
        return RepTabMan;
    }
}
