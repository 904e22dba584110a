namespace PrideZa.Diagnostics
{
	/// <summary>Hands out the loggers of <see cref="IdeaDiagnostics"/>.</summary>
	public static class DiagnosticSystem
	{
		public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.Default) => IdeaDiagnostics.GetLogger(name, options);
	}
}
