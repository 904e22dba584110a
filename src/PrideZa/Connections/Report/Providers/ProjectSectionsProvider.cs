/*
 * Builds the ordered list of project-level report sections from the report setup. The order
 * follows reportSetupData.ParagraphsOrder, and each paragraph id adds at most one section, or up
 * to two for the items paragraph. Most sections are gated by a setup flag. Bill-of-material
 * reports get no project sections at all.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using PrideZa.Diagnostics;

namespace PrideZa.Connections.Report.Providers;

public class ProjectSectionsProvider : IProjectSectionsProvider
{
    private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.providers.projectsections", LoggerCreationOptions.Operation);

    public IEnumerable<ProjectSection> GetSections(ReportSetupData reportSetupData, TypeReport reportType)
    {
        using var _ = ideaLogger.PushOperation("GetSections()");
        var sections = new List<ProjectSection>();

        // This check runs before the loop, so a bill-of-material report ignores every paragraph
        // flag and returns the empty list.
        if (reportType == TypeReport.BillOfMaterial)
        {
            ideaLogger.LogDebug("Returning empty sections for BOM report type");
            return sections;  // empty
        }
        
        // Iterate paragraphs in the original order
        foreach (var paragraph in reportSetupData.ParagraphsOrder)
        {
            // Unknown paragraph ids match no case and add nothing, and an id listed twice adds its
            // section twice. Inside this switch, continue and break both move on to the next
            // paragraph; continue simply skips the Add.
            switch (paragraph.ID)
            {
                case "RP_ProjectData":
                    if (!reportSetupData.ProjData)
                    {
                        continue;
                    }

                    sections.Add(ProjectSection.ProjectData);
                    break;

                case "RP_ProjectMaterials":
                    if (!reportSetupData.Materials)
                    {
                        continue;
                    }

                    sections.Add(ProjectSection.Materials);
                    break;

                // The items paragraph has no enable flag and is always emitted. A brief-check
                // report follows it with BriefCheck and never with the combined symbol explanation
                // table, even when ExplanationTableType is Summary.
                case "RP_ProjectItems":
                    sections.Add(ProjectSection.Items);
                    if (reportType == TypeReport.BriefCheck)
                    {
                        sections.Add(ProjectSection.BriefCheck);
                    }
                    else if (reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.Summary)
                    {
                        sections.Add(ProjectSection.SymbolExplanationInOneTable);
                    }

                    break;

                case "RP_Paragraph":
                    if (!reportSetupData.UserParagraph)
                    {
                        continue;
                    }

                    sections.Add(ProjectSection.UserNote);
                    break;

                case "RP_ProjectSettings":
                    if (!reportSetupData.CodeSetup)
                    {
                        continue;
                    }

                    sections.Add(ProjectSection.CodeSettings);
                    break;

                case "RP_SoftwareInfo":
                    if (!reportSetupData.SoftwareInfo)
                    {
                        continue;
                    }

                    sections.Add(ProjectSection.SoftwareInfo);
                    break;

                // This is written as a positive check rather than a continue, with the same
                // effect: the section is added only when TheoreticalBckg is set.
                case "RP_TheoreticalBackground":
                    if (reportSetupData.TheoreticalBckg)
                    {
                        sections.Add(ProjectSection.TheoreticalBackground);
                    }

                    break;
            }
        }

        ideaLogger.LogDebug("Returning {Count} active report sections {SectionsList}", sections.Count, string.Join(", ", sections));
        return sections;
    }
}
