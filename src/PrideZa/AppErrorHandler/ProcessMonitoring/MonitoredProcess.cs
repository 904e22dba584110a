using System;
using System.Diagnostics;
using System.Threading;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.ProcessMonitoring
{
	/// <summary>
	/// Watches one process and raises <see cref="ProcessExited"/> once, when it exits.
	/// </summary>
	public class MonitoredProcess : IDisposable
	{
		private readonly Guid monitorId;
		private readonly Process process;
		private readonly ProcessMetadata metadata;
		private readonly IIdeaLogger logger;
		private readonly int processId;
		private readonly string processName;
		private readonly DateTime startTime;
		private int exitReported;
		private bool disposed;

		public MonitoredProcess(Guid monitorId, Process process, ProcessMetadata metadata, IIdeaLogger logger)
		{
			this.monitorId = monitorId;
			this.process = process ?? throw new ArgumentNullException(nameof(process));
			this.metadata = metadata;
			this.logger = logger;
			processId = process.Id;
			processName = process.ProcessName;
			try
			{
				startTime = process.StartTime;
			}
			catch (Exception ex) when (ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception || ex is NotSupportedException)
			{
				startTime = DateTime.Now;
			}
		}

		public event EventHandler<ProcessExitEventArgs> ProcessExited;

		public void StartMonitoring()
		{
			process.Exited += OnExited;
			process.EnableRaisingEvents = true;

			// The process may have ended before the handler was attached.
			if (process.HasExited)
			{
				OnExited(process, EventArgs.Empty);
			}
		}

		private void OnExited(object sender, EventArgs e)
		{
			if (disposed || Interlocked.Exchange(ref exitReported, 1) != 0)
			{
				return;
			}

			int exitCode;
			DateTime exitTime;
			try
			{
				exitCode = process.ExitCode;
				exitTime = process.ExitTime;
			}
			catch (Exception ex) when (ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception || ex is NotSupportedException)
			{
				logger?.LogWarning("Exit code of process {ProcessId} could not be read", ex, processId);
				return;
			}

			ProcessExited?.Invoke(this, new ProcessExitEventArgs(monitorId, metadata, processId, processName, exitCode, exitTime - startTime));
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
			process.Exited -= OnExited;
			ProcessExited = null;
		}
	}
}
