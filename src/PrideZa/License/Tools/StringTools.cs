using PrideZa.License.Auth;

namespace PrideZa.License.Tools
{
	/// <summary>Helpers for writing tokens to logs.</summary>
	public static class StringTools
	{
		/// <summary>The token with all but its first and last four characters masked, its length kept.</summary>
		public static string Anonymize(IAnonymizableToken token)
		{
			var value = token?.PlainTextValue;
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}

			if (value.Length <= 8)
			{
				return new string('*', value.Length);
			}

			return value.Substring(0, 4) + new string('*', value.Length - 8) + value.Substring(value.Length - 4);
		}
	}
}
