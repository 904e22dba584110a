/*
 * Writes the brief cross-sections chapter: a level-3 header and a two-column table of names and
 * materials, built from the distinct cross sections that the base class collects. When no beam
 * contributes a cross section, the section is an empty string.
 */
using CI.Common.UnitConverters;
using System.Globalization;
using System.Text;
using SyneLin.Connections.Model;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal sealed class CrossSectionsBrief : CrossSectionsBase, IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	public CrossSectionsBrief(CultureInfo cultureInfo, IEnumerable<IConnectedBeam> beams, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(beams)
	{
		this.cultureInfo = cultureInfo;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		IList<CrossSectionViewModel> crossSections = GetCrossSections();
		// Returning early keeps the chapter header out of the report when there is nothing to
		// list.
		if (crossSections.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder output = new StringBuilder();
		string caption = connectionChecksResourceProvider.GetString("CrossSections");
		output.AppendLine(ProtocolHelpers.WriteChapterHeader(3, caption, "CrossSectionsBrief"));
		// The table rows are the CrossSectionViewModel records, and the column keys "Name" and
		// "Material" match those records' property names.
		string html = ProtocolHelpers.WriteSimpleTable(new SimpleTable(crossSections, GetTableColumnsDefinition()), cultureInfo);
		output.AppendLine(html);
		return Task.FromResult(output.ToString());
	}

	private IEnumerable<TableColumnDefinition> GetTableColumnsDefinition()
	{
		// One converter instance is shared by both columns. The name column is fixed to the
		// first-column width, and the material column is centred.
		SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
		return
		[
			new TableColumnDefinition("Name", connectionChecksResourceProvider.GetString("Name"), specialCharactersConverter)
			{
				Width = ProtocolHelpers.FirstColumnWidth
			},
			new TableColumnDefinition("Material", connectionChecksResourceProvider.GetString("MaterialCaption"), specialCharactersConverter)
			{
				HorizontalAlignment = System.Windows.HorizontalAlignment.Center
			}
		];
	}
}
