using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ReportTools.Services
{
	/// <summary>Copies the files an HTML report links (scripts, styles, the logo) beside the report and gives their paths.</summary>
	public interface IReportAssetsService
	{
		/// <summary>Paths of the scripts (KaTeX among them) relative to the report, valid after <see cref="CopyResourceFilesAsync"/>.</summary>
		IEnumerable<string> ScriptPaths { get; }

		IEnumerable<string> StylePaths { get; }

		Task CopyResourceFilesAsync(string targetDirectory, CancellationToken cancellationToken);

		Task CopyLogoAsync(string targetDirectory, CancellationToken cancellationToken);
	}
}
