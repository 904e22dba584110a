using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System;
using System.Threading.Tasks;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// Stand-in for the connection engine's project service (the engine that opens a connection
	/// project and builds, analyses and checks its connections is not part of this code): opening
	/// a project throws NotSupportedException, so no project is ever open.
	/// </summary>
	public class ConnectionCheckService : IDisposable
	{
		private const string NoEngine = "The connection engine is not in the repository: a connection project can't be opened.";

		public ConnectionCheckService(PluginLogger logger, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> generalSettings)
		{
		}

		public IConnectionProject ConnectionProject => throw new NotSupportedException(NoEngine);

		/// <summary>The engine's static set-up; without the engine there is nothing to set up.</summary>
		public static void Initialize()
		{
		}

		public Task OpenFileAsync(string ideaConFileName) => throw new NotSupportedException(NoEngine);

		public IConnectionInProject GetConnection(Guid connectionId) => ConnectionProject.GetConnection(connectionId);

		public void Dispose()
		{
		}
	}
}
