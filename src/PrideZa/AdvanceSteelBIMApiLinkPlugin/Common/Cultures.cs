using System.Globalization;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.Common
{
	/// <summary>Cultures the link writes and reads numbers in, whatever the user's settings.</summary>
	public static class Cultures
	{
		/// <summary>US English: '.' as the decimal separator.</summary>
		public static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");
	}
}
