using System;
using PrideZa.Diagnostics;
using Sentry;

namespace PrideZa.Plugin
{
	/// <summary>
	/// Logger that drops every entry: stands where no logger has been given yet.
	/// </summary>
	public sealed class NullLogger : IPluginLogger
	{
		public static readonly NullLogger Instance = new NullLogger();

		private NullLogger()
		{
		}

		public string Name => nameof(NullLogger);

		public void RegisterSharedObject(object sharedObject)
		{
		}

		public SentryId Log(LogLevel level, string message, Exception ex = null, params object[] args) => SentryId.Empty;

		public void LogTrace(string message, Exception ex = null, params object[] args)
		{
		}

		public void LogTrace(string message, object arg, params object[] args)
		{
		}

		public void LogDebug(string message, Exception ex = null, params object[] args)
		{
		}

		public void LogDebug(string message, object arg, params object[] args)
		{
		}

		public void LogInformation(string message, Exception ex = null, params object[] args)
		{
		}

		public void LogInformation(string message, object arg, params object[] args)
		{
		}

		public void LogWarning(string message, Exception ex = null, params object[] args)
		{
		}

		public void LogWarning(string message, object arg, params object[] args)
		{
		}

		public SentryId LogError(string message, Exception ex = null, params object[] args) => SentryId.Empty;

		public void LogError(string message, object arg, params object[] args)
		{
		}

		public void LogCritical(string message, Exception ex = null, params object[] args)
		{
		}

		public void LogCritical(string message, object arg, params object[] args)
		{
		}

		public IDisposable PushProperty(string name, object value) => Nito.Disposables.NoopDisposable.Instance;

		public IDisposable PushOperation(string operationName) => Nito.Disposables.NoopDisposable.Instance;
	}
}
