using System.Threading.Tasks;
using System.Windows;

namespace PrideZa.ApplicationBase.AppShutdown
{
	/// <summary>
	/// A service that must do its own work while the application exits.
	/// </summary>
	public interface IAppShutdownParticipant
	{
		Task OnAppExitAsync(Application application);
	}
}
