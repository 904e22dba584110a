/*
 * Builds the HTML for the materials chapter of the report. It is a borderless table with one row
 * listing steel material names, one listing concrete material names and one listing the bolt
 * assembly names of the connectors. A row appears only for a kind that has entries, and the whole
 * section is an empty string when none do. The steel and concrete lists are filtered again from
 * the shared materials sequence each time their properties are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

internal sealed class Materials : IReportSection
{
	/// <summary>
	/// A Nested section gets a level-3 chapter heading; any other section type gets level 1.
	/// </summary>
	private SectionType sectionType;

	private readonly bool pageWidth;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly IEnumerable<MaterialData> materials;

	private readonly ICollection<FastenerDto> connectors;

	/// <summary>
	/// Each read re-runs Filter over the materials, and BuildAsync reads each property twice: once
	/// to test for entries and once to build the row.
	/// </summary>
	private IList<string> MaterialsConcrete => Filter(MaterialType.Concrete);

	private IList<string> MaterialsSteel => Filter(MaterialType.Steel);

	public Materials(IConnectionChecksResourceProvider connectionChecksResourceProvider, IEnumerable<MaterialData> materials, ICollection<FastenerDto> connectors, SectionType sectionType)
	{
		this.sectionType = sectionType;
		pageWidth = true;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.materials = materials;
		this.connectors = connectors;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		bool hasSteel = MaterialsSteel.Any();
		bool hasConcrete = MaterialsConcrete.Any();
		// When connectors is null, the lifted comparison yields false, so a null collection counts
		// as having no connectors.
		bool hasConnectors = connectors?.Count > 0;
		if (!hasSteel && !hasConcrete && !hasConnectors)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder stringBuilder = new StringBuilder();
		ConnReportHelper.AppendParagraphAnchor(stringBuilder, "RP_ProjectMaterials");
		string caption = connectionChecksResourceProvider.GetString("MaterialCaption");
		int headerLevel = ((sectionType == SectionType.Nested) ? 3 : 1);
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(headerLevel, caption, "Materials"));
		stringBuilder.AppendLine(pageWidth ? ProtocolHelpers.WriteBeginTable("nogrid") : ProtocolHelpers.WriteBeginTable("nogrid", "vertical-align:topimportant; border-collapse: collapse!important; width: 300px!important;"));
		if (hasSteel)
		{
			IList<string> materialsSteel = MaterialsSteel;
			StringBuilder steelNames = new StringBuilder();
			// The loop stops before the last name so that separators go only between items;
			// ["S235", "S355"] becomes "S235, S355". hasSteel guarantees at least one element, so
			// indexing the last one below is in range.
			for (int i = 0; i < materialsSteel.Count - 1; i++)
			{
				steelNames.Append(ProtocolHelpers.HtmlEncode(materialsSteel[i]));
				steelNames.Append(", ");
			}
			steelNames.Append(ProtocolHelpers.HtmlEncode(materialsSteel[materialsSteel.Count() - 1]));
			ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(stringBuilder, connectionChecksResourceProvider.GetString("Steel"), steelNames.ToString());
		}
		if (hasConcrete)
		{
			IList<string> materialsConcrete = MaterialsConcrete;
			StringBuilder concreteNames = new StringBuilder();
			for (int j = 0; j < materialsConcrete.Count - 1; j++)
			{
				concreteNames.Append(ProtocolHelpers.HtmlEncode(materialsConcrete[j]));
				concreteNames.Append(", ");
			}
			concreteNames.Append(ProtocolHelpers.HtmlEncode(materialsConcrete[materialsConcrete.Count() - 1]));
			ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(stringBuilder, connectionChecksResourceProvider.GetString("Concrete"), concreteNames.ToString());
		}
		if (connectors?.Count > 0)
		{
			// Each bolt assembly name is HTML-encoded on its own, then all are joined with the
			// same ", " separator used for materials.
			string boltAssemblyNames = string.Join(", ", connectors.Select((FastenerDto c) => WebUtility.HtmlEncode(c.Props.BoltAssemblyName)));
			ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(stringBuilder, connectionChecksResourceProvider.GetString("Bolts"), boltAssemblyNames);
		}
		// Closes the table opened above.
		stringBuilder.AppendLine("</table>");
		return Task.FromResult(stringBuilder.ToString());
	}

	/// <summary>
	/// Returns the names of the materials whose IdMprl type matches, in their source order. When
	/// the materials sequence is null, the result is an empty list.
	/// </summary>
	private IList<string> Filter(MaterialType materialType)
	{
		if (materials == null)
		{
			return new List<string>();
		}
		return materials.Where((MaterialData material) => material.IdMprl.Type == materialType).Select((MaterialData material) => material.ReadName()).ToArray();
	}
}
