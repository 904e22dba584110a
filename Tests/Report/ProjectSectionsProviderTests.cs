using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Common;
using SyneLin.WsBasicTypes.Report;
using Xunit;

namespace Tests.Report
{
    public class ProjectSectionsProviderTests
    {
        private static ReportSetupData Setup(params string[] paragraphs)
        {
            var setup = new ReportSetupData { ProjData = true, Materials = true, UserParagraph = true, CodeSetup = true, SoftwareInfo = true, TheoreticalBckg = true };
            setup.ParagraphsOrder.AddRange(paragraphs.Select(id => new ReportSetupData.ReportParagraph { ID = id }));
            return setup;
        }

        // the project part of a report follows the user's paragraph order; a paragraph switched off
        // is left out, an unknown one is skipped; the items paragraph brings the one summary table of
        // symbols when explanations are collected in one table
        [Fact]
        public void SectionsFollowTheUsersParagraphOrder()
        {
            var setup = Setup(ReportParagraphIdents.SoftwareInfo, ReportParagraphIdents.ProjectItems, "RP_Unknown", ReportParagraphIdents.ProjectMaterials,
                ReportParagraphIdents.ProjectData, ReportParagraphIdents.TheoreticalBackground, ReportParagraphIdents.ProjectSettings, ReportParagraphIdents.Paragraph);
            setup.Materials = false;
            setup.TheoreticalBckg = false;
            setup.ExplanationTableType = ReportSetupData.eExplanationTable.Summary;

            var sections = new ProjectSectionsProvider().GetSections(setup, TypeReport.Detailed).ToArray();

            Assert.Equal(new[] { ProjectSection.SoftwareInfo, ProjectSection.Items, ProjectSection.SymbolExplanationInOneTable, ProjectSection.ProjectData, ProjectSection.CodeSettings, ProjectSection.UserNote }, sections);
        }

        // a brief check puts its brief table after the items (no symbol table); explanations written
        // after each check add no summary table; a bill of material has no project part at all
        [Fact]
        public void ReportKindDecidesWhatFollowsTheItems()
        {
            var provider = new ProjectSectionsProvider();
            var summary = Setup(ReportParagraphIdents.ProjectItems, ReportParagraphIdents.ProjectData);
            summary.ExplanationTableType = ReportSetupData.eExplanationTable.Summary;
            var separated = Setup(ReportParagraphIdents.ProjectItems);

            Assert.Equal(new[] { ProjectSection.Items, ProjectSection.BriefCheck, ProjectSection.ProjectData }, provider.GetSections(summary, TypeReport.BriefCheck).ToArray());
            Assert.Equal(new[] { ProjectSection.Items }, provider.GetSections(separated, TypeReport.Detailed).ToArray());
            Assert.Empty(provider.GetSections(summary, TypeReport.BillOfMaterial));
        }
    }
}
