/*
 * Builds an HTML table that lists, for each lateral-torsional restraint area in the connection
 * model, the supported plate and its torsional and lateral restraint. BuildAsync takes its rows
 * from GetLateralTorsionInfo and returns an empty string when there are none, so no chapter is
 * emitted. Each restraint cell shows a unit-converted stiffness when its type is Flexible, and
 * otherwise the localized support-type text from GetSupportTypeAsString. The work is synchronous:
 * the HTML is wrapped in a completed task, and the cancellation token is never read.
 */
using System.Linq;
using System;
using System.Globalization;
using System.Text;
using CI.Common.UnitConverters;
using GALVENO.StructModel.Structure;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


// ReSharper disable IdentifierTypo
using ConnectionModelHelper =
    ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper;
// ReSharper restore IdentifierTypo

#pragma warning disable CS0618 // Type or member is obsolete

namespace PrideZa.Connections.Report.Sections;

/// <summary>
///     Plugin protocol for lateral-torsional restraint.
/// </summary>
public sealed class LateralTorsionalRestraint : IReportSection
{
	/// <summary>
	/// Passed to every converter call, so numbers and unit signs follow the report language.
	/// </summary>
	private readonly CultureInfo cultureInfo;

	private readonly IConnectionModel connectionModel;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	/// <summary>
	///     Initializes a new instance of the <see cref="LateralTorsionalRestraint"/> class.
	/// </summary>
	/// <param name="cultureInfo">The language in which the values from resource dictionary.</param>
	/// <param name="connectionModel">The connection model containing the lateral-torsional restraint areas.</param>
	/// <param name="connectionChecksResourceProvider">The provider for text resources used in reports.</param>
	public LateralTorsionalRestraint(
		CultureInfo cultureInfo,
		IConnectionModel connectionModel,
		IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		this.cultureInfo = cultureInfo;
		this.connectionModel = connectionModel;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// Holds an array from the LINQ query, or an empty list when the model has no restraint
		// areas.
		var lateralTorsionalArray = GetLateralTorsionInfo();
		if (lateralTorsionalArray.Count == 0)
		{
			// An empty result lets the report skip this section entirely, rather than print a
			// header over an empty table.
			return Task.FromResult(string.Empty);
		}

		var htmlTorsionalRestraintConverter = new TorsionalRestraintStiffnessConverter();
		var htmlStiffnessUnitConverter = new ForceConverter();

		var specialCharactersConverter = new SpecialCharactersConverter();

		// Converting 1.0 with the "htmlSign" parameter is used only to get the unit sign as HTML
		// for the column caption, not a value.
		var theta = htmlTorsionalRestraintConverter.Convert(1.0, typeof(string), "htmlSign", cultureInfo);
		// Header unit reads as C with subscript θ followed by the torsional stiffness unit in
		// brackets, wrapped in a div with the unit class below.
		var inNmPerDeg = $"{ProtocolHelpers.WriteSubscriptValue("C", "θ")} [{theta}]";
		var htmlNmPerDeg = $"<div class=\"unit\">{inNmPerDeg}</div>";

		// Same trick as for theta: only the force-converter unit sign is used, combined with S
		// subscript i for the lateral column header.
		var htmlStiffnessUnit = htmlStiffnessUnitConverter.Convert(1.0, typeof(string), "htmlSign", cultureInfo);
		var perMm = $"{ProtocolHelpers.WriteSubscriptValue("S", "i")} [{htmlStiffnessUnit}]";
		var htmlKnPerCm = $"<div class=\"unit\">{perMm}</div>";

		var plateCaption = connectionChecksResourceProvider.GetString("LateralTorsionalRestraint");

		var sb = new StringBuilder();
		sb.AppendLine(ProtocolHelpers.WriteChapterHeader(4, plateCaption, "LateralTorsionalRestraint"));
		sb.AppendLine(ProtocolHelpers.WriteBeginTable());

		sb.AppendLine("<thead><tr>");
		sb.AppendLine($"<th>{connectionChecksResourceProvider.GetString("Cmd_PltCut_CuttingPlate")}</th>");
		sb.AppendLine($"<th>{connectionChecksResourceProvider.GetString("TorsionalRestraint") + htmlNmPerDeg}</th>");
		sb.AppendLine($"<th>{connectionChecksResourceProvider.GetString("LateralRestraint") + htmlKnPerCm}</th>");
		sb.AppendLine("</tr></thead>");

		sb.AppendLine(ProtocolHelpers.WriteBeginTableBody());
		foreach (var item in lateralTorsionalArray)
		{
			// Only a Flexible restraint shows a numeric stiffness; any other type is shown by its
			// localized support name.
			object TorsionalRestraint;
			if (item.TorsionalRestraintType == SupportTypeInDirrection.Flexible)
			{
				TorsionalRestraint =
					htmlTorsionalRestraintConverter.Convert(item.TorsionalRestraintStiffness, typeof(double), null, cultureInfo);
			}
			else
			{
				TorsionalRestraint = GetSupportTypeAsString(item.TorsionalRestraintType);
			}

			object LateralRestraint;
			if (item.LateralRestraintType == SupportTypeInDirrection.Flexible)
			{
				LateralRestraint = htmlStiffnessUnitConverter.Convert(item.LateralRestraintStiffness, typeof(double), null, cultureInfo);
			}
			else
			{
				LateralRestraint = GetSupportTypeAsString(item.LateralRestraintType);
			}

			// The three cells are the plate name, escaped through SpecialCharactersConverter, then
			// the two centered restraint cells. The second tuple item is the cell's attribute
			// text, and the casts require every converter result here to be a string.
			var el = new List<Tuple<string, string>>(1)
					 {
						 new Tuple<string, string>((string)specialCharactersConverter.Convert(item.PlateName, typeof(string), null, cultureInfo), string.Empty),
						 new Tuple<string, string>((string)TorsionalRestraint, "class=\"center\" "),
						 new Tuple<string, string>((string)LateralRestraint, "class=\"center\" "),
					 };

			ConnReportHelper.AppendTableLineWithAttributes(sb, el, string.Empty);
		}

		sb.AppendLine(ProtocolHelpers.WriteEndTableBody());

		sb.AppendLine(ProtocolHelpers.WriteEndTable());

		return Task.FromResult(sb.ToString());
	}

	/// <summary>
	/// Maps a support type to its resource string. Free and Rigid use SupportDirection keys, while
	/// Flexible uses the plain "Flexible" key.
	/// </summary>
	private string GetSupportTypeAsString(SupportTypeInDirrection support)
	{
		return support switch
			   {
				   SupportTypeInDirrection.Free => connectionChecksResourceProvider.GetString("SupportDirection_Free"),
				   SupportTypeInDirrection.Rigid => connectionChecksResourceProvider.GetString("SupportDirection_Rigid"),
				   SupportTypeInDirrection.Flexible => connectionChecksResourceProvider.GetString("Flexible"),
			   };
	}

	private IList<LateralTorsionRestraintInfo> GetLateralTorsionInfo()
	{
		// A null or empty area dictionary yields a fresh empty list, so callers can always test
		// Count.
		if (connectionModel.LateralTorsionalRestraintAreas == null ||
			connectionModel.LateralTorsionalRestraintAreas.Count < 1)
		{
			return new List<LateralTorsionRestraintInfo>();
		}

		// OfType drops areas whose Parameters are not lateral-torsional restraint parameters. The
		// plate name is resolved from SupportedPlate against the same connection model.
		return connectionModel.LateralTorsionalRestraintAreas.Values
							  .Select(item => item.Parameters)
							  .OfType<ILateralTorsionalRestraintParam>()
							  .Select(parameters => new LateralTorsionRestraintInfo(
										  ConnectionModelHelper.GetPlateName(parameters.SupportedPlate, connectionModel),
										  parameters.TorsionalRestraintType,
										  parameters.LateralRestraintType,
										  parameters.TorsionalRestraintStiffness,
										  parameters.LateralRestraintStiffness))
							  .ToArray();
	}

	/// <summary>
	/// Flattened per-area row data, so BuildAsync does not touch the model parameters directly.
	/// </summary>
	private sealed record LateralTorsionRestraintInfo(string PlateName,
													  SupportTypeInDirrection TorsionalRestraintType,
													  SupportTypeInDirrection LateralRestraintType,
													  double TorsionalRestraintStiffness,
													  double LateralRestraintStiffness);
}
