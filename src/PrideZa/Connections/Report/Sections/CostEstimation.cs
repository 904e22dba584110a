/*
 * Produces the cost-estimation section. It hands the steel cost settings, the cost results, the
 * culture and the resource provider to a CostEstimationReport, which appends its HTML into a
 * shared StringBuilder. With null check results the section is an empty string.
 */
using System.Globalization;
using System.Text;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.CostEstimationReport;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

public sealed class CostEstimation : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly CheckResultsData results;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly ISteelSettingsProvider steelSettingsProvider;

	public CostEstimation(CultureInfo cultureInfo, CheckResultsData results, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISteelSettingsProvider steelSettingsProvider)
	{
		this.cultureInfo = cultureInfo;
		this.results = results;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.steelSettingsProvider = steelSettingsProvider;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// Only the results object is checked here; its CostEstimationResults property is passed on
		// without a null check.
		if (results == null)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder outputString = new StringBuilder();
		// The steel cost is read from the settings provider on each build rather than in the
		// constructor. The report object writes directly into outputString when AppendReportData
		// runs.
		new CostEstimationReport.CostEstimationReport(steelSettingsProvider.Get<Steel>().Cost, outputString, results.CostEstimationResults, cultureInfo, connectionChecksResourceProvider).AppendReportData();
		return Task.FromResult(outputString.ToString());
	}
}
