using System;

namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>A monitored process has exited.</summary>
	public class ProcessExitEventArgs : EventArgs
	{
		public ProcessExitEventArgs(Guid monitorId, ProcessMetadata metadata, int processId, string processName, int exitCode, TimeSpan runDuration)
		{
			MonitorId = monitorId;
			Metadata = metadata;
			ProcessId = processId;
			ProcessName = processName;
			ExitCode = exitCode;
			RunDuration = runDuration;
		}

		public Guid MonitorId { get; }

		public ProcessMetadata Metadata { get; }

		public int ProcessId { get; }

		public string ProcessName { get; }

		public int ExitCode { get; }

		/// <summary>Time from the start of the process to its exit.</summary>
		public TimeSpan RunDuration { get; }
	}
}
