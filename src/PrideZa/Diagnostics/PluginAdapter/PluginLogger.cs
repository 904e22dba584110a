using System;
using System.Collections.Generic;
using PrideZa.Plugin;
using Sentry;

namespace PrideZa.Diagnostics.PluginAdapter
{
	/// <summary>
	/// Hands the suite's logger to a plugin: every entry goes to the wrapped logger, and the
	/// plugin's shared objects are kept alive for as long as the logger is.
	/// </summary>
	public sealed class PluginLogger : IPluginLogger
	{
		private readonly IIdeaLogger logger;
		private readonly List<object> sharedObjects = new List<object>();

		public PluginLogger(IIdeaLogger logger)
		{
			this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}

		public string Name => logger.Name;

		public void RegisterSharedObject(object sharedObject)
		{
			if (sharedObject != null && !sharedObjects.Contains(sharedObject))
			{
				sharedObjects.Add(sharedObject);
				logger.LogDebug("Shared object registered: {Type}", sharedObject.GetType().FullName);
			}
		}

		public SentryId Log(LogLevel level, string message, Exception ex = null, params object[] args) => logger.Log(level, message, ex, args);

		public void LogTrace(string message, Exception ex = null, params object[] args) => logger.LogTrace(message, ex, args);

		public void LogTrace(string message, object arg, params object[] args) => logger.LogTrace(message, arg, args);

		public void LogDebug(string message, Exception ex = null, params object[] args) => logger.LogDebug(message, ex, args);

		public void LogDebug(string message, object arg, params object[] args) => logger.LogDebug(message, arg, args);

		public void LogInformation(string message, Exception ex = null, params object[] args) => logger.LogInformation(message, ex, args);

		public void LogInformation(string message, object arg, params object[] args) => logger.LogInformation(message, arg, args);

		public void LogWarning(string message, Exception ex = null, params object[] args) => logger.LogWarning(message, ex, args);

		public void LogWarning(string message, object arg, params object[] args) => logger.LogWarning(message, arg, args);

		public SentryId LogError(string message, Exception ex = null, params object[] args) => logger.LogError(message, ex, args);

		public void LogError(string message, object arg, params object[] args) => logger.LogError(message, arg, args);

		public void LogCritical(string message, Exception ex = null, params object[] args) => logger.LogCritical(message, ex, args);

		public void LogCritical(string message, object arg, params object[] args) => logger.LogCritical(message, arg, args);

		public IDisposable PushProperty(string name, object value) => logger.PushProperty(name, value);

		public IDisposable PushOperation(string operationName) => logger.PushOperation(operationName);
	}
}
