using System.Diagnostics;

namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>
	/// Watches started processes and reports the ones that end unexpectedly.
	/// </summary>
	public interface IProcessMonitorService
	{
		void RegisterProcess(Process process, ProcessMetadata metadata);
	}
}
