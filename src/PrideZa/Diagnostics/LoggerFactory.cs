using System;

namespace PrideZa.Diagnostics
{
	/// <summary>Hands out the loggers of <see cref="IdeaDiagnostics"/>.</summary>
	public static class LoggerFactory
	{
		public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger GetLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(type, options);

		public static IIdeaLogger Create(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger Create<T>() => IdeaDiagnostics.GetLogger(typeof(T));

		public static IIdeaLogger CreateIdeaLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);

		public static IIdeaLogger CreateAppLogger<T>() => IdeaDiagnostics.GetLogger(typeof(T));
	}
}
