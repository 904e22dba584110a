/*
 * Chooses the item sections of a connection report in two steps. First, GetReportTypeSections
 * picks a predefined section list from SectionHelpers by report type, and for detailed and
 * one-page reports also by analysis type. Then ReportSectionFilter drops the sections whose setup
 * switch is off. Each step is logged at debug level inside a named operation scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using PrideZa.Diagnostics;

namespace PrideZa.Connections.Report.Providers;

public class ItemSectionsProvider : IItemSectionsProvider
{
    /// <summary>
    /// The logger is static and shared by all instances; the operation scope pushed in GetSections
    /// groups its debug messages.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.providers.itemsections", LoggerCreationOptions.Operation);

    public IEnumerable<ItemSection> GetSections(ReportSetupData reportSetupData, TypeReport reportType, ConnectionHeaderData.AnalysisCheckType analysisType)
    {
        // Disposing the discarded variable at method exit closes the operation scope.
        using var _ = ideaLogger.PushOperation($"GetSections({reportType}, {analysisType})");
        ideaLogger.LogDebug("Getting report sections according to the the report type {ReportType} and analysis type {AnalysisType}", reportType, analysisType);

        IEnumerable<ItemSection> sections = GetReportTypeSections(reportType, analysisType);
        // Count and Join each enumerate the sequence again. This is cheap here because the source
        // is an array and the filtered result is a list.
        ideaLogger.LogDebug("Obtained {Count} sections {SectionsList}", sections.Count(), string.Join(", ", sections));

        IEnumerable<ItemSection> filteredSections = ReportSectionFilter.FilterSections(sections, reportSetupData);
        ideaLogger.LogDebug("Obtained {Count} filtered sections {SectionsList}", filteredSections.Count(), string.Join(", ", filteredSections));

        return filteredSections;
    }

    private static ItemSection[] GetReportTypeSections(TypeReport reportType, ConnectionHeaderData.AnalysisCheckType analysisType)
    {
        // BriefCheck returns no item sections, so such a report holds only project-level sections.
        // A value combining Detailed and NoPictures throws NotImplementedException.
        return reportType switch
        {
            TypeReport.Detailed => GetDetailedSectionsByAnalysis(analysisType),
            TypeReport.BriefCheck => Array.Empty<ItemSection>(),
            TypeReport.NoPictures => SectionHelpers.NoPictures,
            TypeReport.OnePage => GetOnePageSectionsByAnalysis(analysisType),
            TypeReport.BillOfMaterial => GetBillOfMaterialSections(),
            TypeReport.Detailed | TypeReport.NoPictures => throw new NotImplementedException($"Report type {reportType} has not yet been implemented"),
        };
    }

    private static ItemSection[] GetBillOfMaterialSections()
    {
        return SectionHelpers.BillOfMaterialSections;
    }

    private static ItemSection[] GetDetailedSectionsByAnalysis(ConnectionHeaderData.AnalysisCheckType analysisType)
    {
        // Any analysis type not listed here falls back to SectionHelpers.DetailedSections.
        return analysisType switch
        {
            ConnectionHeaderData.AnalysisCheckType.Fire => SectionHelpers.DetailedFireSections,
            ConnectionHeaderData.AnalysisCheckType.Stiffness => SectionHelpers.DetailedStiffnessSections,
            ConnectionHeaderData.AnalysisCheckType.TotalCapacity => SectionHelpers.DetailedTotalCapacitySections,
            ConnectionHeaderData.AnalysisCheckType.Fatigue => SectionHelpers.DetailedFatigueSections,
            _ => SectionHelpers.DetailedSections,
        };
    }

    private static ItemSection[] GetOnePageSectionsByAnalysis(ConnectionHeaderData.AnalysisCheckType analysisType)
    {
        // Unlike detailed reports, Fire has no one-page list of its own and falls back to
        // OnePageSections.
        return analysisType switch
        {
            ConnectionHeaderData.AnalysisCheckType.Stiffness => SectionHelpers.OnePageStiffnessSections,
            ConnectionHeaderData.AnalysisCheckType.TotalCapacity => SectionHelpers.OnePageTotalCapacitySections,
            ConnectionHeaderData.AnalysisCheckType.Fatigue => SectionHelpers.OnePageFatigueSections,
            _ => SectionHelpers.OnePageSections,
        };
    }
}
