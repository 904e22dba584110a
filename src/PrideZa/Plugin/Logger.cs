using PrideZa.Diagnostics;

namespace PrideZa.Plugin
{
	/// <summary>
	/// Hands the link plugins their loggers by name; asking again for a name gives the same log.
	/// </summary>
	public sealed class Logger
	{
		public static readonly Logger Instance = new Logger();

		private Logger()
		{
		}

		public IIdeaLogger CreateOrAttachLogger(string name)
		{
			return IdeaDiagnostics.GetLogger(name);
		}
	}
}
