namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>Deletes old crash dump files.</summary>
	public interface ICrashDumpCleanupService
	{
		void CleanupOldDumps();
	}
}
