namespace PrideZa.Diagnostics
{
	/// <summary>Names of shared loggers.</summary>
	public static class Log_Names
	{
		public const string BimApi_Importer_TeklaStructure = "bimapi.importer.teklastructure";
	}
}
