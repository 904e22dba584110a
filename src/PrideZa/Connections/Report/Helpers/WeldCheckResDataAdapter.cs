using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Converters;
using SyneLin.Connections.Data;
using System.Globalization;

namespace PrideZa.Connections.Report.Helpers
{
	/// <summary>
	/// This class is to create the WeldDataTable and its headers dynamically with respect to Thickness and Legsize Unit
	/// </summary>
	public class WeldCheckResDataAdapter : WeldCheckResData
	{
		/// <summary>Converter for the weld thickness.</summary>
		private readonly WeldThicknessConverter wtConv;

		private readonly CultureInfo requiredCulture;

		/// <summary>
		/// Copies the base result data into this adapter first. The converter is built from the
		/// source's weld type and contact flag, which are fixed at construction.
		/// </summary>
		public WeldCheckResDataAdapter(WeldCheckResData src, CultureInfo requiredCulture)
		{
			Copy(src, this);

			wtConv = new WeldThicknessConverter(src.WeldType2, src.WeldWithContact);
			this.requiredCulture = requiredCulture;
		}
		public string DesignedThicknessStr
		{
			get
			{
				// For PJP welds the leg size is shown in the thickness column, and the leg size
				// column shows a hyphen instead.
				if (WeldType2.IsPJP())
					return wtConv.Convert(LegSize, typeof(string), null, requiredCulture)?.ToString() ?? string.Empty;
				else
					return wtConv.Convert(DesignedThickness, typeof(string), null, requiredCulture)?.ToString() ?? string.Empty;
			}
		}
		public string LegSizeStr
		{
			get
			{
				if (WeldType2.IsPJP())
					return "-";
				else
					return wtConv.Convert(LegSize, typeof(string), null, requiredCulture)?.ToString() ?? string.Empty;
			}
		}
	}
}
