using System;
using System.Globalization;

namespace PrideZa.RcsRestApi.Services
{
	/// <summary>
	/// Text helpers for the API answers.
	/// </summary>
	public static class TextTools
	{
		/// <summary>The value as culture-invariant text.</summary>
		public static string FormatData(object data) => Convert.ToString(data, CultureInfo.InvariantCulture);
	}
}
