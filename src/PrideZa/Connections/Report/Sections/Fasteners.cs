/*
 * Renders the fasteners chapter: a level-3 header titled by the kinds of fastener grids present,
 * followed by a table of fastener properties. The rows come from the connectors via
 * FastenerHelper, while the title comes from the grids, so the two inputs are read independently.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CI.Common.UnitConverters;
using SyneLin.Connections.Model;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Helpers;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Sections;

public sealed class Fasteners : IReportSection
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly CultureInfo cultureInfo;

	private readonly IEnumerable<IFastenerGrid> fastenerGrids;

	private readonly IEnumerable<IConnector> fasteners;

	public Fasteners(CultureInfo cultureInfo, IEnumerable<IConnector> fasteners, IEnumerable<IFastenerGrid> fastenerGrids, IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.cultureInfo = cultureInfo;
		this.fastenerGrids = fastenerGrids;
		this.fasteners = fasteners;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		IList<FastenerDto> fasteners = FastenerHelper.GetFasteners(this.fasteners);
		// Without fasteners nothing is written, even when grids exist.
		if (fasteners.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder stringBuilder = new StringBuilder();
		string content = BuildTitle();
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, content, "Fasteners"));
		SimpleTable table = new SimpleTable(fasteners.Cast<object>(), GetTableColumnsDefinition());
		stringBuilder.AppendLine(ProtocolHelpers.WriteSimpleTable(table, cultureInfo));
		return Task.FromResult(stringBuilder.ToString());
	}

	private string BuildTitle()
	{
		List<string> list = new List<string>();
		// Captions are added in the fixed order anchors, bolts, pins and joined with " / ", so
		// anchor and bolt grids give the anchors caption, a slash, then the bolts caption. With
		// none of these grid kinds the title is empty, but the table is still written.
		if (fastenerGrids.OfType<IAnchorGrid>().Any())
		{
			list.Add(connectionChecksResourceProvider.GetString("AnchorsCaption"));
		}
		if (fastenerGrids.OfType<IBoltGrid>().Any())
		{
			list.Add(connectionChecksResourceProvider.GetString("Bolts"));
		}
		if (fastenerGrids.OfType<IPinGrid>().Any())
		{
			list.Add(connectionChecksResourceProvider.GetString("Pins"));
		}
		return string.Join(" / ", list);
	}

	private IEnumerable<TableColumnDefinition> GetTableColumnsDefinition()
	{
		// Each call creates its own converters. The fy and fu columns share the stress converter
		// and take subscript headers instead of resource text.
		SpecialCharactersConverter converter = new SpecialCharactersConverter();
		PLConverter converter2 = new PLConverter();
		PLLConverter converter3 = new PLLConverter();
		StressConverter converter4 = new StressConverter();
		return new List<TableColumnDefinition>
		{
			new TableColumnDefinition("Name", connectionChecksResourceProvider.GetString("Name"), converter),
			new TableColumnDefinition("Props.Diameter", connectionChecksResourceProvider.GetString("Diameter"), converter2),
			new TableColumnDefinition("Props.fy", ProtocolHelpers.WriteSubscriptValue("f", "y"), converter4),
			new TableColumnDefinition("Props.fu", ProtocolHelpers.WriteSubscriptValue("f", "u"), converter4),
			new TableColumnDefinition("Props.ConnectorGrossArea", connectionChecksResourceProvider.GetString("ConnectorGrossArea"), converter3)
		};
	}
}
