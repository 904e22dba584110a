namespace CI.Common
{
	/// <summary>
	/// Names of the folders that design files are sorted into.
	/// </summary>
	public static class DefaultFileNames
	{
		/// <summary>
		/// Prefix of a per-project folder; the project name follows it.
		/// </summary>
		public const string PrideZaDir = "PrideZa_";

		public const string ConnectionDir = "Connections";

		public const string SMemberDir = "Members";
	}
}
