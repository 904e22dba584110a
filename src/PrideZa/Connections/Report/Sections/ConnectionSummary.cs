/*
 * Writes the summary table of a connection report as an HTML table with class "nogrid", one
 * label/value row per line. Name and description rows appear only when the report type is not
 * CalcNote. The analysis row is always written. The design-code row appears only when a steel or
 * concrete edition exists for the header's design code. Every value is HTML-encoded before it is
 * appended, and labels come from the resource provider.
 */
using System.Net;
using System.Text;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using SyneLin.Common;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

public class ConnectionSummary : IReportSection
{
	private readonly IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	private readonly ConnectionHeaderData _headerData;

	private readonly TypeReport _reportType;

	public ConnectionSummary(IConnectionChecksResourceProvider connectionChecksResourceProvider, ConnectionHeaderData headerData, TypeReport typeReport)
	{
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
		_headerData = headerData;
		_reportType = typeReport;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder output = new StringBuilder();
		output.AppendLine("<table class=\"nogrid\">");
		if (_reportType != TypeReport.CalcNote)
		{
			// Only this row uses the variant that enforces the standard column width. In a
			// CalcNote report it is absent, so every row written there uses the plain
			// AppendTableLine.
			ProtocolHelpers.AppendTableLine_EnforceStandardColumnWidth(output, _connectionChecksResourceProvider.GetString("Name"), WebUtility.HtmlEncode(_headerData.Name));
			ProtocolHelpers.AppendTableLine(output, _connectionChecksResourceProvider.GetString("Description"), WebUtility.HtmlEncode(_headerData.Description));
		}
		string analysisCaption = GetAnalysisTypeAndEquilibriumCaption(_headerData);
		ProtocolHelpers.AppendTableLine(output, _connectionChecksResourceProvider.GetString("Analysis"), WebUtility.HtmlEncode(analysisCaption));
		// For example, when no steel or concrete edition exists for the design code, the table
		// ends after the analysis row.
		if (CodeEditionDataHelper.ExistsSteelOrConcreteEditionForCodeType(_headerData.DesignCode))
		{
			string codeSpecification = CodeEditionHelper.GetDesignCodeSpecification(_headerData.CodeEditionData, _headerData.DesignCode);
			ProtocolHelpers.AppendTableLine(output, _connectionChecksResourceProvider.GetString("DesignCode"), WebUtility.HtmlEncode(codeSpecification));
		}
		output.AppendLine("</table>");
		return Task.FromResult(output.ToString());
	}

	/// <summary>
	/// Maps an analysis check type to a localized caption. Any value not listed falls through to
	/// the "AnalysisType_StresStrain" key, and this includes Capacity, which is not among the
	/// cases.
	/// </summary>
	internal static string GetAnalysisTypeCaption(IConnectionChecksResourceProvider connectionChecksResourceProvider, ConnectionHeaderData.AnalysisCheckType analysisCheck)
	{
		string text = analysisCheck switch
		{
			ConnectionHeaderData.AnalysisCheckType.Stiffness => connectionChecksResourceProvider.GetString("AnalysisType_Stiffness"), 
			ConnectionHeaderData.AnalysisCheckType.MaxCapacity => connectionChecksResourceProvider.GetString("AnalysisType_MaxCapacity"), 
			ConnectionHeaderData.AnalysisCheckType.TotalCapacity => connectionChecksResourceProvider.GetString("AnalysisType_TotalCapacity"), 
			ConnectionHeaderData.AnalysisCheckType.FireDesign => connectionChecksResourceProvider.GetString("AnalysisType_FireDesign"), 
			ConnectionHeaderData.AnalysisCheckType.Fatigue => connectionChecksResourceProvider.GetString("AnalysisType_Fatigue"), 
			ConnectionHeaderData.AnalysisCheckType.HorizontalTying => connectionChecksResourceProvider.GetString("AnalysisType_HorizontalTying"), 
			_ => connectionChecksResourceProvider.GetString("AnalysisType_StresStrain"), 
		};
		return text;
	}

	private string GetAnalysisTypeAndEquilibriumCaption(ConnectionHeaderData headerData)
	{
		string caption = GetAnalysisTypeCaption(_connectionChecksResourceProvider, headerData.AnalysisCheck);
		// Only Capacity gets a suffix. With CheckEquilibrium true, the result is the StresStrain
		// caption, then "/ ", then the "AnalysisTypeEquilibrium" caption; with false, it ends with
		// the "AnalysisTypeSimplLoad" caption instead.
		if (headerData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Capacity)
		{
			string equilibriumCaption = (headerData.CheckEquilibrium ? _connectionChecksResourceProvider.GetString("AnalysisTypeEquilibrium") : _connectionChecksResourceProvider.GetString("AnalysisTypeSimplLoad"));
			caption = caption + "/ " + equilibriumCaption;
		}
		return caption;
	}
}
