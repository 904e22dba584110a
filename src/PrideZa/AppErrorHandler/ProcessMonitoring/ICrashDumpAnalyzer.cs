namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>Finds the crash dump of an exited process and reads the crash from it.</summary>
	public interface ICrashDumpAnalyzer
	{
		CrashDumpAnalysisResult AnalyzeCrashDump(string processName, int processId);
	}
}
