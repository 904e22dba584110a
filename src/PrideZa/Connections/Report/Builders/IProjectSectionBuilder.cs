using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using PrideZa.Connections.Report.Sections;
using ConModeler.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Public;
using System.Threading;

namespace PrideZa.Connections.Report.Builders
{
	/// <summary>
	/// Returns the chosen project sections as one HTML string, and images are written to
	/// reportStorage. cancellationToken is missing from the summary above and lets the caller stop
	/// the build. The collectors are of the same types that IConnectionReportService takes.
	/// </summary>
	public interface IProjectSectionBuilder
	{
		/// <summary>
		/// The method builds HTML report for the project.
		/// </summary>
		/// <param name="sections">Sections available in the report</param>
		/// <param name="culture">Culture of the report</param>
		/// <param name="reportStorage">Storage for storing images</param>
		/// <param name="steelSettings">ConnectionBasicTypes.SharedSettings.ISteelSettingsProvider</param>
		/// <param name="data">The connection data</param>
		/// <param name="symbolCollector">A class that collects symbol tables</param>
		/// <param name="briefSectionDataCollector">A class that collects brief section data</param>
		Task<string> BuildSectionsHtmlAsync(
			IEnumerable<ProjectSection> sections, 
			CultureInfo culture, 
			IBlobStorage reportStorage, 
			ISteelSettingsProvider steelSettings,
			ConDataContract data,
			ISymbolExplanationCollector symbolCollector,
			IBriefSectionDataCollector briefSectionDataCollector, 
			CancellationToken cancellationToken);
	}
}
