using PrideZa.Diagnostics;

namespace GALVENO.StartupApp
{
	public partial class MainViewController
	{
		private readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("", default(LoggerCreationOptions));
	}
}
