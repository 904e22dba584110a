using System;

namespace PrideZa.Diagnostics
{
	/// <summary>Hands out the loggers of <see cref="IdeaDiagnostics"/>.</summary>
	public static class IdeaLoggerFactory
	{
		/// <summary>Name of the logger of the named-pipe host.</summary>
		public const string NamedPipeHoster = "namedpipehoster";

		public static IIdeaLogger Create(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger Create(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(type, options);

		public static IIdeaLogger Create<T>() => IdeaDiagnostics.GetLogger(typeof(T));

		public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger CreateLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(type, options);

		public static IIdeaLogger GetIdeaLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);
	}
}
