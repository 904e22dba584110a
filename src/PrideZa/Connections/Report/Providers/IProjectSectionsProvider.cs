/*
 * Chooses the ProjectSection values for a project report from report setup and report type; unlike
 * item sections, analysis type is not an input.
 */
using PrideZa.Connections.Report.Sections;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;

namespace PrideZa.Connections.Report.Providers;

public interface IProjectSectionsProvider
{
    IEnumerable<ProjectSection> GetSections(ReportSetupData reportSetupData, SyneLin.Common.TypeReport reportType);
}
