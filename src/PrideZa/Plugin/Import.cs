namespace PrideZa.Plugin
{
	/// <summary>
	/// Helpers for objects imported from a host model.
	/// </summary>
	public static class Import
	{
		/// <summary>
		/// Name of an imported cross-section taken from the host's profile code: the code without
		/// surrounding white space (empty for no code).
		/// </summary>
		public static string GetCrossSectionName(string code) => code?.Trim() ?? string.Empty;
	}
}
