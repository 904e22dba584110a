/*
 * Produces the prequalified-connection part of the report. It hands the prequalified results to a
 * PrequalifiedConnectionReport writer, which appends to a fresh StringBuilder. The result is an
 * empty string unless three things hold: the design code has prequalified connections enabled, the
 * analysis is a capacity design check, and the check results carry prequalified data.
 */
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;

namespace PrideZa.Connections.Report.Sections;

public sealed class PrequalifiedConnection : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly CheckResultsData results;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly ConnectionHeaderData.AnalysisCheckType analysisType;

	private readonly CodeType codeType;

	public PrequalifiedConnection(CultureInfo cultureInfo, CheckResultsData results, IConnectionChecksResourceProvider connectionChecksResourceProvider, ConnectionHeaderData.AnalysisCheckType analysisType, CodeType codeType)
	{
		this.cultureInfo = cultureInfo;
		this.results = results;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.analysisType = analysisType;
		this.codeType = codeType;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// results may be null; the null-conditional then yields null, and the following test
		// treats that as having nothing to write.
		IPrequalifiedConnectionResults prequalifiedConnectionResults = results?.PrequalifiedConnectionResults;
		if (!IsApplicable() || prequalifiedConnectionResults == null)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder stringBuilder = new StringBuilder();
		PrequalifiedConnectionReport.PrequalifiedConnectionReport prequalifiedConnectionReport = new PrequalifiedConnectionReport.PrequalifiedConnectionReport(stringBuilder, cultureInfo, connectionChecksResourceProvider);
		prequalifiedConnectionReport.AppendReportData(prequalifiedConnectionResults);
		return Task.FromResult(stringBuilder.ToString());
	}

	/// <summary>
	/// This is true only when the code type enables prequalified connections and the analysis type
	/// is CapacityDesign. Any other analysis type gives false, even under an enabling code.
	/// </summary>
	private bool IsApplicable()
	{
		if (codeType.IsPrequalifiedConnectionEnabled())
		{
			return analysisType == ConnectionHeaderData.AnalysisCheckType.CapacityDesign;
		}
		return false;
	}
}
