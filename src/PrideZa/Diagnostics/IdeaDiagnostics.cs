using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Sentry;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// Start of the suite's logging: <see cref="Init"/> opens the log file and the console output and,
	/// only when the environment variable PRIDEZA_SENTRY is "1", the Sentry client; <see cref="GetLogger"/>
	/// hands out named loggers that write there. Messages logged before Init go to the trace output only.
	/// The log level is read from PRIDEZA_LOG_LEVEL (Trace, Debug, Information, Warning, Error, Critical).
	/// </summary>
	public static class IdeaDiagnostics
	{

		private static readonly object Sync = new object();
		private static readonly ConcurrentDictionary<string, string> GlobalTags = new ConcurrentDictionary<string, string>();
		private static readonly AsyncLocal<ImmutableStack<Tuple<string, object>>> Properties = new AsyncLocal<ImmutableStack<Tuple<string, object>>>();
		private static StreamWriter file;
		private static bool console;
		private static bool sentry;
		private static string environment = Environment.GetEnvironmentVariable("PRIDEZA_ENVIRONMENT");

		internal static LogLevel MinimumLevel { get; private set; } =
			Enum.TryParse(Environment.GetEnvironmentVariable("PRIDEZA_LOG_LEVEL"), true, out LogLevel level) ? level : LogLevel.Debug;

		/// <summary>Path of the log file opened by Init, or null.</summary>
		public static string LogFilePath { get; private set; }

		/// <summary>
		/// Opens the log file <paramref name="logFileName"/> (in <paramref name="logDirectory"/>, by default the
		/// PrideZa\Logs folder of the local application data), also logs to the console when
		/// <paramref name="logToConsole"/>, and reports errors to <paramref name="sentryDsn"/> when
		/// <paramref name="sentryEnabled"/> and the environment variable PRIDEZA_SENTRY is "1".
		/// Disposing the result closes the file and the Sentry client.
		/// </summary>
		public static IDisposable Init(string logFileName, bool logToConsole, string sentryDsn, bool sentryEnabled,
			string appName, string parameterName, bool logUnhandledExceptions = false,
			string logDirectory = null, string release = null, string environmentName = null, string userId = null)
		{
			lock (Sync)
			{
				var directory = logDirectory ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", "Logs");
				Directory.CreateDirectory(directory);
				LogFilePath = Path.Combine(directory, logFileName);
				file?.Dispose();
				file = new StreamWriter(new FileStream(LogFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8) { AutoFlush = true };
				console = logToConsole;
				if (environmentName != null)
				{
					environment = environmentName;
				}
			}

			IDisposable sentryClient = null;
			sentry = sentryEnabled && !string.IsNullOrEmpty(sentryDsn) && Environment.GetEnvironmentVariable("PRIDEZA_SENTRY") == "1";
			if (sentry)
			{
				sentryClient = SentrySdk.Init(o =>
				{
					o.Dsn = sentryDsn;
					o.Release = release;
					o.Environment = environment;
				});
				SentrySdk.ConfigureScope(scope =>
				{
					if (userId != null)
					{
						scope.User = new SentryUser { Id = userId };
					}

					foreach (var tag in GlobalTags)
					{
						scope.SetTag(tag.Key, tag.Value);
					}
				});
			}

			SetGlobalScopeTag("app.name", appName);
			SetGlobalScopeTag("app.parameter", parameterName);
			var root = GetLogger(parameterName ?? appName ?? string.Empty);
			UnhandledExceptionEventHandler unhandled = (s, e) => root.LogCritical("Unhandled exception", e.ExceptionObject as Exception);
			if (logUnhandledExceptions)
			{
				AppDomain.CurrentDomain.UnhandledException += unhandled;
			}

			root.LogInformation("{AppName} started, log {LogFile}", appName, LogFilePath);
			return Nito.Disposables.Disposable.Create(() =>
			{
				root.LogInformation("{AppName} finished", appName);
				AppDomain.CurrentDomain.UnhandledException -= unhandled;
				sentryClient?.Dispose();
				sentry = false;
				lock (Sync)
				{
					file?.Dispose();
					file = null;
				}
			});
		}

		public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default)
		{
			return new IdeaLogger(name, options);
		}

		/// <summary>A logger named by the full name of <paramref name="type"/>.</summary>
		public static IIdeaLogger GetLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default)
		{
			return new IdeaLogger(type.FullName, options);
		}

		/// <summary>Sets a tag on every message from now on and on the Sentry scope; a null value removes it.</summary>
		public static void SetGlobalScopeTag(string name, string value)
		{
			if (value == null)
			{
				GlobalTags.TryRemove(name, out _);
			}
			else
			{
				GlobalTags[name] = value;
			}

			if (sentry)
			{
				SentrySdk.ConfigureScope(scope =>
				{
					if (value == null)
					{
						scope.UnsetTag(name);
					}
					else
					{
						scope.SetTag(name, value);
					}
				});
			}
		}

		/// <summary>True where the environment (PRIDEZA_ENVIRONMENT or Init's) is a development or testing one.</summary>
		public static bool RunningInDevOrTestingEnvironment()
		{
			return environment != null &&
				(environment.StartsWith("dev", StringComparison.OrdinalIgnoreCase) || environment.StartsWith("test", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Hands the exception to <paramref name="capture"/> (a Sentry capture) when Sentry is enabled.</summary>
		internal static SentryId Capture(Func<Exception, SentryId> capture, Exception ex)
		{
			return sentry && ex != null ? capture(ex) : SentryId.Empty;
		}

		internal static IDisposable PushProperty(string name, object value)
		{
			var previous = Properties.Value ?? ImmutableStack<Tuple<string, object>>.Empty;
			Properties.Value = previous.Push(Tuple.Create(name, value));
			return Nito.Disposables.Disposable.Create(() => Properties.Value = previous);
		}

		/// <summary>Writes one entry; returns the Sentry event id when an error was sent there, else SentryId.Empty.</summary>
		internal static SentryId Write(LogLevel level, string category, string message, Exception ex, bool toSentry = true)
		{
			var line = new StringBuilder()
				.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"))
				.Append(" [").Append(level.ToString().Substring(0, 3).ToUpperInvariant()).Append("] ");
			if (!string.IsNullOrEmpty(category))
			{
				line.Append(category).Append(": ");
			}

			line.Append(message);
			var properties = (Properties.Value ?? ImmutableStack<Tuple<string, object>>.Empty).Reverse()
				.Select(p => p.Item1 + "=" + p.Item2)
				.Concat(GlobalTags.Select(t => t.Key + "=" + t.Value))
				.ToList();
			if (properties.Count > 0)
			{
				line.Append(" {").Append(string.Join(", ", properties)).Append('}');
			}

			if (ex != null)
			{
				line.AppendLine().Append(ex);
			}

			var text = line.ToString();
			lock (Sync)
			{
				if (file == null)
				{
					System.Diagnostics.Trace.WriteLine(text);
				}
				else
				{
					file.WriteLine(text);
				}

				if (console)
				{
					(level >= LogLevel.Error ? Console.Error : Console.Out).WriteLine(text);
				}
			}

			if (!sentry || !toSentry || level < LogLevel.Error)
			{
				return SentryId.Empty;
			}

			if (ex != null)
			{
				return SentrySdk.CaptureException(ex);
			}

			return SentrySdk.CaptureMessage(message, level == LogLevel.Critical ? SentryLevel.Fatal : SentryLevel.Error);
		}
	}
}
