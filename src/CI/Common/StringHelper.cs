using System;
using System.Text;

namespace CI.Common
{
	/// <summary>
	/// Helpers for strings.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>The text whose UTF-8 bytes the Base64 string holds.</summary>
		public static string Base64Decode(string base64)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
		}

		/// <summary>True when both strings are equal, ignoring case (ordinal comparison).</summary>
		public static bool EqualsIgnoreCase(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}
	}
}
