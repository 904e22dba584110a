namespace PrideZa.TeklaStructuresPlugin
{
	/// <summary>
	/// Fixed values of the Tekla link.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Prefix of the connection object ID of an exchanged member.
		/// </summary>
		public const string ConObjectGuid = "TeklaConObject";
	}
}
