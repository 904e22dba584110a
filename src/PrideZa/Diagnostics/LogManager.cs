using System;

namespace PrideZa.Diagnostics
{
	/// <summary>Hands out the loggers of <see cref="IdeaDiagnostics"/>.</summary>
	public static class LogManager
	{
		public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger GetLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(type, options);

		public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);
	}
}
