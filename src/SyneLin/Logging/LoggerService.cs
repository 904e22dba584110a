using PrideZa.Diagnostics;

namespace SyneLin.Logging
{
	/// <summary>Hands out the application's loggers, named by their category.</summary>
	public static class LoggerService
	{
		public static IIdeaLogger CreateAppLogger(LoggerSettings settings)
		{
			return IdeaDiagnostics.GetLogger(settings.Category.ToString());
		}
	}
}
