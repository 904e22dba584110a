/*
 * Builds the HTML report section for the connection's concrete foundation blocks. For each block
 * it lists the outline dimensions, the depth, the anchors attached to it, the shear-force transfer
 * method and the base-plate contact. BuildAsync first pairs every concrete block with the anchor
 * grids that reference it. It then writes either a three-column Item/Value/Unit table or, for a
 * nested section with more than one block, a compact two-column table that packs several values
 * into one cell. Fastener and cross-section names of the form "#<id>" are resolved through the two
 * dictionaries given to the constructor, and all lengths are formatted by one PLConverter using
 * the given culture.
 */
using CI.Common.UnitConverters;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal sealed class FoundationBlock : IReportSection
{
	/// <summary>
	/// Chooses the layout: Nested gives a fixed-width styled table with no header row, and with
	/// more than one block it also switches to the grouped table.
	/// </summary>
	private SectionType _sectionType;

	/// <summary>
	/// Keyed by the number that GetFastenerName parses out of a "#&lt;id&gt;" bolt assembly name.
	/// </summary>
	private readonly IDictionary<int, BoltAssemblyData> boltAssemblies;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly IConnectionModel connectionModel;

	/// <summary>
	/// Keyed by the number parsed out of a "#&lt;id&gt;" shear-iron cross-section name in
	/// ShearForceTransferInfo.
	/// </summary>
	private readonly IDictionary<int, CrossSectionData> crossSections;

	private readonly CultureInfo cultureInfo;

	/// <summary>
	/// Formats every length in the section; with the "signOnly" format it returns just the unit
	/// sign used in the unit column.
	/// </summary>
	private readonly PLConverter plc;

	public FoundationBlock(CultureInfo cultureInfo, IConnectionModel connectionModel, IDictionary<int, BoltAssemblyData> boltAssemblies, IDictionary<int, CrossSectionData> crossSections, IConnectionChecksResourceProvider connectionChecksResourceProvider, SectionType sectionType)
	{
		this._sectionType = sectionType;
		this.boltAssemblies = boltAssemblies;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.connectionModel = connectionModel;
		this.crossSections = crossSections;
		this.cultureInfo = cultureInfo;
		plc = new PLConverter();
	}

	/// <summary>
	/// All work is synchronous, so the result is wrapped in a completed task and the cancellation
	/// token is not read. A model without concrete blocks yields an empty string, so the report
	/// gets no chapter.
	/// </summary>
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		if (connectionModel.ConcreteBlocks.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		IList<FoundationBlockInfo> foundationBlockInfo = GetFoundationBlockInfo();
		if (foundationBlockInfo.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		// Example: a Nested section with two blocks uses the grouped table, while a Nested section
		// with one block uses the regular table with nested styling.
		string foundationBlockTable = ((_sectionType != SectionType.Nested || connectionModel.ConcreteBlocks.Count <= 1) ? GetFoundationBlockTable(_sectionType, "FoundationBlock", foundationBlockInfo) : GetNestedGroupedFoundationBlockTable("FoundationBlock", foundationBlockInfo));
		return Task.FromResult(foundationBlockTable);
	}

	/// <summary>
	/// Writes one bold name row per block, followed by one row per property. Rows for lengths carry
	/// the unit sign in the third column, and rows for text values leave it empty.
	/// </summary>
	private string GetFoundationBlockTable(SectionType sectionType, string id, IList<FoundationBlockInfo> foundationBlocks)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string @string = connectionChecksResourceProvider.GetString("Cmd_BasePlate_FoundationBlock");
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, @string, id));
		if (sectionType == SectionType.Nested)
		{
			stringBuilder.AppendLine("<table style=\"vertical-align:topimportant; border-collapse: collapse!important; width: 300px!important;\">");
		}
		else
		{
			stringBuilder.AppendLine("<table>");
			stringBuilder.AppendLine(ProtocolHelpers.WriteTableHeader(connectionChecksResourceProvider.GetString("Item"), connectionChecksResourceProvider.GetString("Value"), connectionChecksResourceProvider.GetString("Unit")));
		}
		// Converting 1.0 with "signOnly" yields only the unit sign, which is computed once and
		// reused for every length row.
		string arg = ProtocolHelpers.HtmlEncode(plc.Convert(1.0, typeof(string), "signOnly", cultureInfo)?.ToString() ?? string.Empty);
		foreach (FoundationBlockInfo foundationBlock in foundationBlocks)
		{
			stringBuilder.AppendFormat("<tr><td colspan=\"3\"><b>{0}</b></td></tr>", ProtocolHelpers.HtmlEncode(foundationBlock.Name));
			GetConcreteBlockDimensions(foundationBlock.ConcreteBlock, out var width, out var height, out var depth);
			// Width and height are the lengths of the first two outline segments and are shown as
			// "width x height"; the depth gets its own row.
			string text = $"{plc.Convert(width, typeof(string), null, cultureInfo)} x {plc.Convert(height, typeof(string), null, cultureInfo)}";
			ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Dimensions"), ProtocolHelpers.HtmlEncode(text), arg);
			ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Cmd_BasePlate_FoundBlockHeight"), ProtocolHelpers.HtmlEncode(plc.Convert(depth, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), arg);
			// Names are resolved through GetFastenerName and empty results are dropped. Distinct
			// then makes several grids with the same bolt assembly appear only once.
			IEnumerable<string> source = from name in from a in foundationBlock.Anchoring
					select GetFastenerName(a.FastenerProperties.BoltAssemblyName)
				where !string.IsNullOrEmpty(name)
				select name;
			string anchorNames = string.Join(", ", source.Distinct());
			// Lengths are de-duplicated but not filtered, so an anchor without a name still adds
			// its length.
			IEnumerable<string> source2 = from a in foundationBlock.Anchoring
				select GetAnchorLengthAsString(a, cultureInfo, plc);
			string anchorLengths = string.Join(", ", source2.Distinct());
			ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("AnchorCaption"), ProtocolHelpers.HtmlEncode(anchorNames), string.Empty);
			ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("AnchorLengthCaption"), ProtocolHelpers.HtmlEncode(anchorLengths), arg);
			// Only the first anchor grid's shear transfer and contact are reported, even when the
			// block carries several grids.
			IAnchorGrid anchorGrid = foundationBlock.Anchoring.FirstOrDefault();
			if (anchorGrid != null)
			{
				ShearForceTransferInfo shearForceTransferInfo = new ShearForceTransferInfo(anchorGrid, crossSections, cultureInfo);
				ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Cmd_BasePlate_ShearForceTransfer"), shearForceTransferInfo.Method, string.Empty);
				if (shearForceTransferInfo.IsShearIron)
				{
					ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Cmd_BasePlate_ShearIronCss"), shearForceTransferInfo.FullCssName, string.Empty);
					ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Cmd_BasePlate_ShearIronLength"), ProtocolHelpers.HtmlEncode(plc.Convert(shearForceTransferInfo.Length, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), arg);
				}
				// Contact types other than MortarJoint and GapContact add no row.
				if (anchorGrid.BasePlateContact != null)
				{
					if (anchorGrid.BasePlateContact.Type == BasePlateContactType.MortarJoint)
					{
						ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("MortarJoint"), ProtocolHelpers.HtmlEncode(plc.Convert(anchorGrid.BasePlateContact.Thickness, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), arg);
					}
					if (anchorGrid.BasePlateContact.Type == BasePlateContactType.GapContact)
					{
						ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("GapContact"), ProtocolHelpers.HtmlEncode(plc.Convert(anchorGrid.BasePlateContact.Thickness, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), arg);
					}
				}
			}
		}
		stringBuilder.AppendLine("</table>");
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Packs each block into one row holding the name and "WxHxD unit, anchor-length unit". Shear
	/// transfer and mortar joint follow as rows with an empty label, and gap contact is not
	/// reported here. Example: with converted values 400, 600 and 800, unit sign u and one anchor
	/// named A with length 500, the cell reads "400x600x800 u, A-500 u".
	/// </summary>
	private string GetNestedGroupedFoundationBlockTable(string id, IList<FoundationBlockInfo> foundationBlocks)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string plUnit = ProtocolHelpers.HtmlEncode(plc.Convert(1.0, typeof(string), "signOnly", cultureInfo)?.ToString() ?? string.Empty);
		string @string = connectionChecksResourceProvider.GetString("Cmd_BasePlate_FoundationBlock");
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, @string, id));
		// An empty list gives the chapter header with no table.
		if (!foundationBlocks.Any())
		{
			return stringBuilder.ToString();
		}
		stringBuilder.AppendLine("<table style=\"vertical-align:topimportant; border-collapse: collapse!important; width: 300px!important;\">");
		foreach (FoundationBlockInfo foundationBlock in foundationBlocks)
		{
			StringBuilder stringBuilder2 = new StringBuilder();
			GetConcreteBlockDimensions(foundationBlock.ConcreteBlock, out var width, out var height, out var depth);
			stringBuilder2.AppendFormat("{0}x{1}x{2} {3}", plc.Convert(width, typeof(string), null, cultureInfo), plc.Convert(height, typeof(string), null, cultureInfo), plc.Convert(depth, typeof(string), null, cultureInfo), plUnit);
			// Each anchor becomes "name-length unit". Anchors whose name resolves to null or empty
			// stay empty and are filtered out, so no unnamed length appears.
			IEnumerable<string> source = from name in from a in foundationBlock.Anchoring
					let y = GetFastenerName(a.FastenerProperties.BoltAssemblyName)
					select (!string.IsNullOrEmpty(y)) ? $"{y}-{GetAnchorLengthAsString(a, cultureInfo, plc)} {plUnit}" : y
				where !string.IsNullOrEmpty(name)
				select name;
			stringBuilder2.AppendFormat(", {0}", string.Join(", ", source.Distinct()));
			ProtocolHelpers.AppendTableLine(stringBuilder, ProtocolHelpers.HtmlEncode(foundationBlock.Name), ProtocolHelpers.HtmlEncode(stringBuilder2.ToString()));
			IAnchorGrid anchorGrid = foundationBlock.Anchoring.FirstOrDefault();
			// A block without anchors gets only its dimensions row.
			if (anchorGrid == null)
			{
				continue;
			}
			// The same builder is cleared and reused for the shear row, so the dimensions text
			// does not leak into it.
			stringBuilder2.Clear();
			ShearForceTransferInfo shearForceTransferInfo = new ShearForceTransferInfo(anchorGrid, crossSections, cultureInfo);
			stringBuilder2.AppendFormat("{0}: {1}", connectionChecksResourceProvider.GetString("Cmd_BasePlate_ShearForceTransfer"), shearForceTransferInfo.Method);
			if (shearForceTransferInfo.IsShearIron)
			{
				// The short cross-section name is used here, where the regular table uses the full
				// name.
				stringBuilder2.AppendFormat(" ({0}-{1} {2})", shearForceTransferInfo.ShortCssName, ProtocolHelpers.HtmlEncode(plc.Convert(shearForceTransferInfo.Length, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), plUnit);
			}
			ProtocolHelpers.AppendTableLine(stringBuilder, string.Empty, ProtocolHelpers.HtmlEncode(stringBuilder2.ToString()));
			if (anchorGrid.BasePlateContact != null && anchorGrid.BasePlateContact.Type == BasePlateContactType.MortarJoint)
			{
				stringBuilder2.Clear();
				stringBuilder2.AppendFormat("{0}: {1} {2}", connectionChecksResourceProvider.GetString("MortarJoint"), ProtocolHelpers.HtmlEncode(plc.Convert(anchorGrid.BasePlateContact.Thickness, typeof(string), null, cultureInfo)?.ToString() ?? string.Empty), plUnit);
				ProtocolHelpers.AppendTableLine(stringBuilder, string.Empty, ProtocolHelpers.HtmlEncode(stringBuilder2.ToString()));
			}
		}
		stringBuilder.AppendLine("</table>");
		return stringBuilder.ToString();
	}

	/// <summary>
	/// For a postinstalled grid that has at least one fastener, the result is
	/// "fastenerLength/hookLength", taken from the first fastener. Otherwise it is the AnchorLength
	/// of the grid's Parameters cast to IFastening.
	/// </summary>
	private static string GetAnchorLengthAsString(IAnchorGrid a, CultureInfo cultureInfo, PLConverter plc)
	{
		if (a.AnchorTypeData == AnchorType.Postinstalled && (a as IFastenerGrid).Fasteners.FirstOrDefault() != null)
		{
			string anchorLength = plc.Convert(((a as IFastenerGrid).Fasteners.First() as IConnector).Length, typeof(string), null, cultureInfo).ToString();
			string hookLength = plc.Convert(a.AnchorHookLength, typeof(string), null, cultureInfo).ToString();
			return $"{anchorLength}/{hookLength}";
		}
		return plc.Convert((a.Parameters as IFastening).AnchorLength, typeof(string), null, cultureInfo).ToString();
	}

	/// <summary>
	/// The outline must hold at least two segments; the lengths of segments 0 and 1 are taken as
	/// width and height.
	/// </summary>
	private static void GetConcreteBlockDimensions(IConcreteBlock concreteBlock, out double width, out double height, out double depth)
	{
		ISegment3D segment3D = concreteBlock.Geometry.Outline[0];
		ISegment3D segment3D2 = concreteBlock.Geometry.Outline[1];
		width = GeomOperation.GetLength(segment3D);
		height = GeomOperation.GetLength(segment3D2);
		depth = concreteBlock.Depth;
	}

	/// <summary>
	/// Example: "#12" is parsed to 12, and if bolt assembly 12 exists its GetName() is returned. If
	/// the id does not parse or is not found, "12" is returned without the '#'. Null, empty or
	/// names not starting with '#' are returned unchanged.
	/// </summary>
	private string GetFastenerName(string name)
	{
		if (string.IsNullOrEmpty(name) || name[0] != '#')
		{
			return name;
		}
		name = name.Substring(1, name.Length - 1);
		if (int.TryParse(name, out var result) && boltAssemblies.TryGetValue(result, out var value))
		{
			return value.GetName();
		}
		return name;
	}

	/// <summary>
	/// Returns one entry per concrete block, in the order of the dictionary values. Grids are
	/// matched by reference identity to the block. Only the outer list is materialized; each
	/// Anchoring is a deferred Where that is re-run every time it is enumerated.
	/// </summary>
	private IList<FoundationBlockInfo> GetFoundationBlockInfo()
	{
		IEnumerable<IAnchorGrid> anchorGrids = connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>();
		return (from cb in connectionModel.ConcreteBlocks.Values
			select new FoundationBlockInfo(cb.Name, cb, anchorGrids.Where((IAnchorGrid g) => ReferenceEquals(g.ConcreteBlock, cb)))).ToArray();
	}

	/// <summary>
	/// Pairs a block with its display name and the anchor grids placed on it.
	/// </summary>
	private sealed record FoundationBlockInfo(string Name, IConcreteBlock ConcreteBlock, IEnumerable<IAnchorGrid> Anchoring);

	/// <summary>
	/// Turns a grid's shear-force transfer into display text. Method is a localized resource
	/// string, and a value outside the four handled cases leaves it null. The cross-section fields
	/// and Length are only set for shear iron; otherwise they stay null and 0.
	/// </summary>
	private sealed class ShearForceTransferInfo
	{
		public ShearForceTransferInfo(IAnchorGrid anchorGrid, IDictionary<int, CrossSectionData> crossSections, CultureInfo cultureInfo)
		{
			switch (anchorGrid.ShearForceTransfer)
			{
			case ShearForceTransferMethods.Anchors:
				Method = Resources.ResourceManager.GetString("Anchors", cultureInfo);
				break;
			case ShearForceTransferMethods.Friction:
				Method = Resources.ResourceManager.GetString("Friction", cultureInfo);
				break;
			case ShearForceTransferMethods.ShearIron:
				Method = Resources.ResourceManager.GetString("ShearIron", cultureInfo);
				break;
			case ShearForceTransferMethods.Sliding:
				Method = Resources.ResourceManager.GetString("Sliding", cultureInfo);
				break;
			}
			if (anchorGrid.ShearForceTransfer == ShearForceTransferMethods.ShearIron)
			{
				IsShearIron = true;
				// Both names start as the HTML-encoded raw name. For "#7" with id 7 in the
				// dictionary, they are replaced by the full and the short library names. If the id
				// does not resolve, both keep "#7", because only the local copy is stripped of the
				// '#'.
				string cssName = FullCssName = ShortCssName = ProtocolHelpers.HtmlEncode(anchorGrid.ShearIron.CrossSection.Name);
				if (!string.IsNullOrWhiteSpace(cssName) && cssName[0] == '#')
				{
					cssName = cssName.Substring(1, cssName.Length - 1);
					if (int.TryParse(cssName, out var cssId) && crossSections.TryGetValue(cssId, out var crossSectionData))
					{
						FullCssName = crossSectionData.ReadFullName();
						ShortCssName = crossSectionData.ReadLibDataShortName();
					}
				}
				Length = anchorGrid.ShearIron.Length;
			}
		}

		public string FullCssName { get; }

		public bool IsShearIron { get; }

		public double Length { get; }

		public string Method { get; }

		public string ShortCssName { get; }
	}
}
