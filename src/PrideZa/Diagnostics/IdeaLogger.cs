using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Sentry;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// A named logger: fills the message template and hands the entry to <see cref="IdeaDiagnostics"/>,
	/// which writes it to the log file, the console and (when enabled) Sentry.
	/// </summary>
	public sealed class IdeaLogger : IIdeaLogger
	{
		private static readonly Regex Placeholder = new Regex(@"\{[^{}]+\}", RegexOptions.Compiled);

		private readonly LoggerCreationOptions options;

		public IdeaLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default)
		{
			Name = name ?? string.Empty;
			this.options = options;
		}

		public string Name { get; }

		public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => new IdeaLogger(name, options);

		public void LogTrace(string message, Exception ex = null, params object[] args) => Log(LogLevel.Trace, message, ex, args);

		public void LogTrace(string message, object arg, params object[] args) => Log(LogLevel.Trace, message, null, Prepend(arg, args));

		public void LogDebug(string message, Exception ex = null, params object[] args) => Log(LogLevel.Debug, message, ex, args);

		public void LogDebug(string message, object arg, params object[] args) => Log(LogLevel.Debug, message, null, Prepend(arg, args));

		public void LogInformation(string message, Exception ex = null, params object[] args) => Log(LogLevel.Information, message, ex, args);

		public void LogInformation(string message, object arg, params object[] args) => Log(LogLevel.Information, message, null, Prepend(arg, args));

		public void LogWarning(string message, Exception ex = null, params object[] args) => Log(LogLevel.Warning, message, ex, args);

		public void LogWarning(string message, object arg, params object[] args) => Log(LogLevel.Warning, message, null, Prepend(arg, args));

		public SentryId LogError(string message, Exception ex = null, params object[] args) => Log(LogLevel.Error, message, ex, args);

		public void LogError(string message, object arg, params object[] args) => Log(LogLevel.Error, message, null, Prepend(arg, args));

		public void LogCritical(string message, Exception ex = null, params object[] args) => Log(LogLevel.Critical, message, ex, args);

		public void LogCritical(string message, object arg, params object[] args) => Log(LogLevel.Critical, message, null, Prepend(arg, args));

		public IDisposable PushProperty(string name, object value) => IdeaDiagnostics.PushProperty(name, value);

		public IDisposable PushOperation(string operationName)
		{
			var property = PushProperty("Operation", operationName);
			var watch = Stopwatch.StartNew();
			LogDebug("{Operation} started", operationName);
			return Nito.Disposables.Disposable.Create(() =>
			{
				LogDebug("{Operation} finished in {Elapsed} ms", operationName, watch.ElapsedMilliseconds);
				property.Dispose();
			});
		}

		public SentryId Log(LogLevel level, string message, Exception ex = null, params object[] args)
		{
			var minimum = (options & LoggerCreationOptions.Verbose) != 0 ? LogLevel.Trace
				: (options & LoggerCreationOptions.InfoMessages) != 0 ? LogLevel.Information
				: IdeaDiagnostics.MinimumLevel;
			if (level < minimum)
			{
				return SentryId.Empty;
			}

			var text = Format(message, args);
			if ((options & LoggerCreationOptions.AddCallstack) != 0)
			{
				text += Environment.NewLine + new StackTrace(2, false);
			}

			var category = (options & LoggerCreationOptions.DoNotPrefixCategory) != 0 ? null : Name;
			return IdeaDiagnostics.Write(level, category, text, ex);
		}

		/// <summary>The arguments of a call whose first argument is not an exception; a lone object[] is the arguments themselves.</summary>
		internal static object[] Prepend(object arg, object[] args)
		{
			if (args == null || args.Length == 0)
			{
				return arg as object[] ?? new[] { arg };
			}

			var all = new object[args.Length + 1];
			all[0] = arg;
			args.CopyTo(all, 1);
			return all;
		}

		/// <summary>Fills the placeholders of a template ({Name} or {0}) with the arguments in order.</summary>
		internal static string Format(string message, object[] args)
		{
			if (message == null || args == null || args.Length == 0)
			{
				return message ?? string.Empty;
			}

			var index = 0;
			return Placeholder.Replace(message, m => index < args.Length ? Convert.ToString(args[index++]) : m.Value);
		}
	}
}
