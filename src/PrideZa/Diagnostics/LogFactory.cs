using System;

namespace PrideZa.Diagnostics
{
	/// <summary>Hands out the loggers of <see cref="IdeaDiagnostics"/>.</summary>
	public static class LogFactory
	{
		public static IIdeaLogger Create(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger CreateLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(type, options);

		public static IIdeaLogger Logger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);
	}
}
