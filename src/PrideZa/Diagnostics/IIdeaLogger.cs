using System;
using Sentry;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// Logger of the suite. Messages may be templates ("{Name} failed") filled from the arguments in order;
	/// each level takes an exception with arguments, or arguments alone.
	/// </summary>
	public interface IIdeaLogger
	{
		string Name { get; }

		/// <summary>Logs at the given level; returns the Sentry event id when the entry was sent there, else SentryId.Empty.</summary>
		SentryId Log(LogLevel level, string message, Exception ex = null, params object[] args);

		void LogTrace(string message, Exception ex = null, params object[] args);

		void LogTrace(string message, object arg, params object[] args);

		void LogDebug(string message, Exception ex = null, params object[] args);

		void LogDebug(string message, object arg, params object[] args);

		void LogInformation(string message, Exception ex = null, params object[] args);

		void LogInformation(string message, object arg, params object[] args);

		void LogWarning(string message, Exception ex = null, params object[] args);

		void LogWarning(string message, object arg, params object[] args);

		SentryId LogError(string message, Exception ex = null, params object[] args);

		void LogError(string message, object arg, params object[] args);

		void LogCritical(string message, Exception ex = null, params object[] args);

		void LogCritical(string message, object arg, params object[] args);

		/// <summary>Adds a property to every message logged until the result is disposed.</summary>
		IDisposable PushProperty(string name, object value);

		/// <summary>Logs the start and end (with its duration) of an operation; the operation is a property of the messages in between.</summary>
		IDisposable PushOperation(string operationName);
	}
}
