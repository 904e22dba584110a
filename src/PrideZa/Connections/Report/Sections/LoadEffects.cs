/*
 * Builds the HTML for the load-effects chapter of the connection report. The constructor hands all
 * inputs to LoadsBase, which filters active loads and flattens their internal forces into table
 * rows, and keeps its own copies of the check type, equilibrium flag, resources and culture for
 * the caption and formatting. BuildAsync takes those rows, returns an empty string when there are
 * none, and otherwise writes a level-3 chapter header followed by one table.
 */
using ConModeler.ConnectionPlugIn;
using System.Globalization;
using System.Text;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
///     Plugin protocol for the load-effects.
/// </summary>
internal sealed class LoadEffects : LoadsBase, IReportSection
{
	/// <summary>
	/// Held here as well because the matching fields in LoadsBase are private; these copies serve
	/// only the caption and table formatting.
	/// </summary>
	private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
	private readonly bool checkEquilibrium;
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
	private readonly CultureInfo cultureInfo;

	public LoadEffects(
		CultureInfo cultureInfo,
		IDictionary<int, LoadEffectData> loads,
		IDictionary<int, InternalForcesData> forces,
		IDictionary<int, BeamData> beams,
		IConnectionModel connectionModel,
		ConnectionHeaderData.AnalysisCheckType analysisType,
		bool checkEquilibrium,
		IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(loads, forces, beams, connectionModel, analysisType, checkEquilibrium, connectionChecksResourceProvider)
	{
		this.analysisType = analysisType;
		this.checkEquilibrium = checkEquilibrium;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.cultureInfo = cultureInfo;
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		var loadEffectArray = this.GetLoadEffects();

		// No rows left after filtering means the section is omitted, not shown with an empty
		// table.
		if (loadEffectArray.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}

		var sb = new StringBuilder();
		var loadsCaption = this.connectionChecksResourceProvider.GetString("LoadEffects");
		// Only design-force checks state in the caption whether forces were taken in equilibrium;
		// other check types show the plain caption.
		if (this.analysisType == ConnectionHeaderData.AnalysisCheckType.DesignForces)
		{
			var forcesInEquilibrium =
				this.connectionChecksResourceProvider.GetString(this.checkEquilibrium
																            ? "ForcesInEquilibrium"
																            : "ForcesInEquilibriumNO");
			// For example, a design-forces check with checkEquilibrium true gives the caption text
			// followed by the ForcesInEquilibrium text in parentheses.
			loadsCaption += " (" + forcesInEquilibrium + ")";
		}

		sb.AppendLine(ProtocolHelpers.WriteChapterHeader(3, loadsCaption, "LoadEffects"));
		// Passing true inserts the Member column after Name and labels the force columns N, Vy and
		// Vz instead of X, Y and Z.
		var table = ProtocolHelpers.WriteSimpleTable(
			new SimpleTable(loadEffectArray, this.GetTableColumnsDefinition(true)),
			this.cultureInfo);
		sb.AppendLine(table);

		// The whole section is built synchronously and returned as an already completed task.
		return Task.FromResult(sb.ToString());
	}
}
