/*
 * Chooses which ItemSection values a connection report contains, based on the report setup, the
 * report type and the analysis check type.
 */
using SyneLin.Common;
using PrideZa.Connections.Report.Sections;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Providers
{
	public interface IItemSectionsProvider
	{
		IEnumerable<ItemSection> GetSections(
			ReportSetupData reportSetupData,
			TypeReport reportType,
			ConnectionHeaderData.AnalysisCheckType analysisType);
	}
}
