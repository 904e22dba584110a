using System;
using System.Collections.Generic;

namespace PrideZa.Services.Connections.GalleryProvider.Helpers
{
	/// <summary>
	/// Reads one value of a gallery item setup.
	/// </summary>
	public static class SetupItemHelper
	{
		/// <summary>
		/// The value under <paramref name="key"/> as <typeparamref name="T"/> (numbers and names are
		/// converted, enums from their name or number); <paramref name="defaultValue"/> when the key is
		/// missing or its value does not convert.
		/// </summary>
		public static T Get<T>(IReadOnlyDictionary<string, object> setup, string key, T defaultValue)
		{
			if (setup == null || !setup.TryGetValue(key, out object value) || value == null)
			{
				return defaultValue;
			}

			if (value is T typed)
			{
				return typed;
			}

			try
			{
				Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				if (type.IsEnum)
				{
					return (T)(value is string name ? Enum.Parse(type, name, true) : Enum.ToObject(type, Convert.ToInt64(value)));
				}

				return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
			{
				return defaultValue;
			}
		}
	}
}
