using System.Globalization;

namespace PrideZa.ReportTools.Providers
{
	/// <summary>Gives the watermark text written over pictures and report pages (empty for none).</summary>
	public interface IWatermarkProvider
	{
		string GetWatermark(CultureInfo culture);
	}
}
