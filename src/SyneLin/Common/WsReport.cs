using System;
using System.IO;
using System.Text;

namespace SyneLin.Common
{
	/// <summary>
	/// Base of the report services: the report data D comes over the pipe binary-serialized (see
	/// <see cref="WsDalReport{R, D}"/>), the derived report writes it as HTML.
	/// </summary>
	public abstract class WsReport<D> : IWsReport
	{
		/// <summary>Called by name through the pipe: writes the report into a new folder and returns its address.</summary>
		public DocumentIdentifierData CreateReport(byte[] data)
		{
			string outputDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(outputDir);
			string file = Path.Combine(outputDir, "report.html");
			File.WriteAllText(file, CreateHtml(outputDir, DataSerializer<D>.ReadBIN(data)), Encoding.UTF8);
			return new DocumentIdentifierData { Url = new Uri(file).AbsoluteUri };
		}

		/// <summary>The HTML of the report; pictures it refers to go to <paramref name="outputDir"/>.</summary>
		protected abstract string CreateHtml(string outputDir, D data);
	}
}
