namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>State of crash dump collection on this machine.</summary>
	public interface ICrashDumpStatusService
	{
		bool IsCrashDumpActive();

		/// <summary>Turns crash dump collection on; returns 0 on success.</summary>
		int ActivateCrashDumps();
	}
}
