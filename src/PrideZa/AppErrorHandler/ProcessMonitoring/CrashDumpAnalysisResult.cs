namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>
	/// What a crash dump told of a crash; each value is null where the dump (or its part) was not found.
	/// </summary>
	public class CrashDumpAnalysisResult
	{
		/// <summary>No dump was found.</summary>
		public static CrashDumpAnalysisResult NoDump => new CrashDumpAnalysisResult();

		public string DumpFilePath { get; set; }

		public bool DumpFound => DumpFilePath != null;

		public string ExceptionType { get; set; }

		public string ExceptionMessage { get; set; }

		public int? ExceptionHResult { get; set; }

		public string ManagedCallStack { get; set; }

		public bool CallStackExtracted => ManagedCallStack != null;

		public string ClrVersion { get; set; }

		public uint? FaultingThreadOsId { get; set; }

		public int? FaultingThreadManagedId { get; set; }
	}
}
