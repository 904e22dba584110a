namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Prefixes of the connector names in texts and tables: the prefix followed by the connector's
	/// (masked) id names one bolt or anchor, e.g. B3 or A7.
	/// </summary>
	public static class ConnectionBasicConstants
	{
		public const string BoltLabel = "B";

		public const string AnchorLabel = "A";
	}
}
