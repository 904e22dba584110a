using System;
using System.Collections.Generic;
using System.Globalization;

namespace IdeaMidasCivilNXPlugin.Utils.Extensions
{
	internal static class DictionaryExtensions
	{
		/// <summary>
		/// The value under the key as T (invariant culture), or default when the key is missing.
		/// </summary>
		public static T GetElement<T>(this Dictionary<string, string> row, string key)
		{
			return row.TryGetValue(key, out string value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : default;
		}
	}
}
