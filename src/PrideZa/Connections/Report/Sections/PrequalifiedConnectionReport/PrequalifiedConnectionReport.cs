/*
 * Writes the prequalified-connection chapter of a report into a shared StringBuilder.
 * AppendReportData writes a level-2 header, then a two-row table naming the moment frame system
 * and the connection type, then an input-checks table and a limit-checks table. Each of these
 * parts appears only when its collection is non-empty. The system-and-type table is written
 * directly, while the check tables come from generator objects that share the same StringBuilder
 * and culture, so everything lands in document order. The limit-checks generator also writes a
 * reference list after its table.
 */
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems;
using PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionTableGenerator;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;

#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport
{
	internal class PrequalifiedConnectionReport
	{
		/// <summary>
		/// The builder belongs to the caller and is passed on to every generator, so all output
		/// goes into one document.
		/// </summary>
		private readonly StringBuilder sb;
		private readonly CultureInfo cultureInfo;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

		public PrequalifiedConnectionReport(
			StringBuilder sb,
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			this.sb = sb;
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}


		internal void AppendReportData(IPrequalifiedConnectionResults prequalifiedConnectionResults)
		{
			string chapterTitle = connectionChecksResourceProvider.GetString("Prequalification_PrequalifiedConnection");
			string prequalifiedConnectionHeaderHref = "PrequalifiedConnectionHeader";
			sb.Append(ProtocolHelpers.WriteChapterHeader(2, chapterTitle, prequalifiedConnectionHeaderHref));

			// Generators are collected here but run only after the info table, so the check tables
			// always follow it. A check collection with no items produces neither a table nor a
			// header.
			List<PrequalifiedConnectionTableGeneratorBase> listOfGenerators = [];

			if (prequalifiedConnectionResults.InfoSystemAndType.Any())
			{
				AddInfoSystemAndType(prequalifiedConnectionResults);
			}

			if (prequalifiedConnectionResults.InputChecks.Any())
			{
				string tableTitle1 = connectionChecksResourceProvider.GetString("Prequalification_InputChecks");
				listOfGenerators.Add(new PrequalifiedConnectionTableGeneratorInputChecks(
					prequalifiedConnectionResults.InputChecks,
					sb,
					cultureInfo,
					connectionChecksResourceProvider,
					tableTitle1));

			}
			
			if (prequalifiedConnectionResults.LimitChecks.Any())
			{
				string tableTitle2 = connectionChecksResourceProvider.GetString("Prequalification_LimitChecks");
				listOfGenerators.Add(new PrequalifiedConnectionTableGeneratorLimitChecks(
					prequalifiedConnectionResults.LimitChecks,
					sb,
					cultureInfo,
					connectionChecksResourceProvider,
					tableTitle2));
			}

			// Generating tables
			foreach (PrequalifiedConnectionTableGeneratorBase generator in listOfGenerators)
			{
				// GenerateTable fills the limit-check generator's rows, and AddReferences then
				// reads them; calling AddReferences first would list no references.
				generator.GenerateTable();

				if (generator is PrequalifiedConnectionTableGeneratorLimitChecks limitChecksGenerator)
				{
					limitChecksGenerator.AddReferences();
				}
			}
		}

		/// <summary>
		/// Writes a borderless two-column table. Both rows are always emitted, with an empty value
		/// when the system or type has no matching text.
		/// </summary>
		private void AddInfoSystemAndType(IPrequalifiedConnectionResults prequalifiedConnectionResults)
		{
			sb.AppendLine("<table class=\"nogrid\">");

			///Moment frame system
			string momentFrameSystemString = string.Empty;
			// Only the first entry of InfoSystemAndType is used, and any further entries are
			// ignored. The null-conditional turns an empty sequence into null instead of throwing.
			MomentFrameSystem? momentFrameSystemNullable = prequalifiedConnectionResults.InfoSystemAndType.FirstOrDefault()?.MomentFrameSystem;
			if (momentFrameSystemNullable != null)
			{
				switch (momentFrameSystemNullable)
				{
					case MomentFrameSystem.Intermediate:
						momentFrameSystemString = connectionChecksResourceProvider.GetString("Prequalification_MomentFrameSystemIMF");
						break;

					case MomentFrameSystem.Special:
						momentFrameSystemString = connectionChecksResourceProvider.GetString("Prequalification_MomentFrameSystemSMF");
						break;
					// Any other frame system leaves the text empty.
					default:
						break;
				}
			}


			///Connection type
			string connectionTypeString = string.Empty;
			PrequalifiedConnectionType? connectionTypeNullable = prequalifiedConnectionResults.InfoSystemAndType.FirstOrDefault()?.ConnectionType;
			if (connectionTypeNullable != null)
			{
				switch (connectionTypeNullable)
				{
					case PrequalifiedConnectionType.BoltedUnstiffenedExtendedEndPlate_4E:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeBUEEP4E");
						break;

					case PrequalifiedConnectionType.BoltedStiffenedExtendedEndPlate_4ES:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeBSEEP4ES");
						break;

					case PrequalifiedConnectionType.BoltedStiffenedExtendedEndPlate_8ES:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeBSEEP8ES");
						break;

					case PrequalifiedConnectionType.DoubleTee:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeDoubleTee");
						break;

					case PrequalifiedConnectionType.WeldedUnreinforcedFlangeWeldedWeb:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeWUFW");
						break;

					case PrequalifiedConnectionType.ReducedBeamSection:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeRBS");
						break;

					case PrequalifiedConnectionType.BoltedFlangePlate:
						connectionTypeString = connectionChecksResourceProvider.GetString("Prequalification_ConnectionTypeBFP");
						break;

					// An unlisted connection type also leaves the text empty instead of failing.
					default:
						break;
				}
			}

			// Each label is bolded and ends with a colon, as in "<b>label:</b>", and is paired
			// with its value.
			List<(string, string)> rows =
			[
				($"<b>{connectionChecksResourceProvider.GetString("Prequalification_MomentFrameSystem")}:</b>", momentFrameSystemString),
				($"<b>{connectionChecksResourceProvider.GetString("Prequalification_ConnectionType")}:</b>", connectionTypeString),
			];

			foreach ((string, string) row in rows)
			{
				// Each row is written with the helper that enforces the standard column width.
				ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb, row.Item1, row.Item2);
			}

			sb.AppendLine("</table>");
		}
	}
}
