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

		/// <summary>
		/// Folder of a connection project that holds the modeler's data file.
		/// </summary>
		public const string ModelerDataDirectory = "Connections";

		/// <summary>
		/// The modeler's data file in <see cref="ModelerDataDirectory"/>.
		/// </summary>
		public const string ConnectionWsData = "data.wsdata";

		public const string ConnectionFileExtension = ".ideaCon";
	}
}
