using System;
using PrideZa.AppErrorHandler.ProcessMonitoring;

namespace PrideZa.AppErrorHandler.Exceptions
{
	/// <summary>
	/// A monitored process ended unexpectedly; carries what is known of the crash, with the data
	/// read from its crash dump when one was found (else null).
	/// </summary>
	public class ProcessCrashException : Exception
	{
		public ProcessCrashException(string message, int processId, int exitCode, ProcessMetadata metadata,
			string dumpFilePath, string dumpExceptionType, string dumpExceptionMessage, string dumpCallStack)
			: base(message)
		{
			ProcessId = processId;
			ExitCode = exitCode;
			Metadata = metadata;
			DumpFilePath = dumpFilePath;
			DumpExceptionType = dumpExceptionType;
			DumpExceptionMessage = dumpExceptionMessage;
			DumpCallStack = dumpCallStack;
		}

		public int ProcessId { get; }

		public int ExitCode { get; }

		public ProcessMetadata Metadata { get; }

		public string DumpFilePath { get; }

		public string DumpExceptionType { get; }

		public string DumpExceptionMessage { get; }

		public string DumpCallStack { get; }
	}
}
