using System;
using Sentry;

namespace PrideZa.Diagnostics
{
	/// <summary>The short forms of the logger's calls used across the suite; each logs at the level its name gives.</summary>
	public static class IdeaLoggerExtensions
	{
		public static void LogIntoSink(this IIdeaLogger logger, string message) => logger.LogDebug(message);

		/// <summary>Logs the entry into a method with its arguments.</summary>
		public static void LogMethodEnter(this IIdeaLogger logger, string method, params object[] args) =>
			logger.LogTrace("Entering {Method}({Arguments})", method, args == null ? string.Empty : string.Join(", ", args));

		/// <summary>Logs that a screen (a window, dialog or message named by <paramref name="screenName"/>) was shown.</summary>
		public static void LogScreenViewInformation(this IIdeaLogger logger, string screenName) => logger.LogInformation("Screen view {ScreenName}", screenName);

		public static void Trace(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogTrace(message, ex, args);

		public static void Trace(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogTrace(message, IdeaLogger.Prepend(arg, args));

		public static void Verbose(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogTrace(message, ex, args);

		public static void Verbose(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogTrace(message, IdeaLogger.Prepend(arg, args));

		public static void Fine(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogTrace(message, ex, args);

		public static void Fine(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogTrace(message, IdeaLogger.Prepend(arg, args));

		public static void Debug(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogDebug(message, ex, args);

		public static void Debug(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogDebug(message, IdeaLogger.Prepend(arg, args));

		public static void Dbg(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogDebug(message, ex, args);

		public static void Dbg(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogDebug(message, IdeaLogger.Prepend(arg, args));

		public static void Info(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogInformation(message, ex, args);

		public static void Info(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogInformation(message, IdeaLogger.Prepend(arg, args));

		public static void Information(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogInformation(message, ex, args);

		public static void Information(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogInformation(message, IdeaLogger.Prepend(arg, args));

		public static void LogInfo(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogInformation(message, ex, args);

		public static void LogInfo(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogInformation(message, IdeaLogger.Prepend(arg, args));

		public static void Warning(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogWarning(message, ex, args);

		public static void Warning(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogWarning(message, IdeaLogger.Prepend(arg, args));

		public static void Warn(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogWarning(message, ex, args);

		public static void Warn(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogWarning(message, IdeaLogger.Prepend(arg, args));

		public static SentryId Error(this IIdeaLogger logger, string message, Exception ex = null, params object[] args) => logger.LogError(message, ex, args);

		public static void Error(this IIdeaLogger logger, string message, object arg, params object[] args) => logger.LogError(message, IdeaLogger.Prepend(arg, args));

		public static SentryId Error(this IIdeaLogger logger, Exception ex, string message, params object[] args) => logger.LogError(message, ex, args);

		/// <summary>Logs an error with its exception; returns the Sentry event id when it was sent there.</summary>
		public static SentryId LogException(this IIdeaLogger logger, string message, Exception ex) => logger.Log(LogLevel.Error, message, ex);

		public static SentryId SendError(this IIdeaLogger logger, string message, Exception ex) => logger.Log(LogLevel.Error, message, ex);

		public static SentryId LogUnhandledException(this IIdeaLogger logger, string message, Exception ex) => logger.Log(LogLevel.Critical, message, ex);

		/// <summary>Logs an unhandled exception and hands it to <paramref name="capture"/> (a Sentry capture) when Sentry is enabled.</summary>
		public static SentryId Log(this IIdeaLogger logger, Func<Exception, SentryId> capture, Exception ex)
		{
			IdeaDiagnostics.Write(LogLevel.Critical, logger.Name, "Unhandled exception", ex, toSentry: false);
			return IdeaDiagnostics.Capture(capture, ex);
		}
	}
}
