/*
 * Holds the load-extremes settings taken from the application settings and passes them, together
 * with connection data, to LEXCalculation to compute load extremes.
 */
using CI.ApplicationSettings.LoadExtremes;
using CI.ProjectData;
using CI.ApplicationSettings;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
	public class LEXSettingsService : ILEXSettingsService
	{
		/// <summary>
		/// With this constructor LoadExtremesSetings stays null until Reset is called, and
		/// CalculateLoadExtremes would pass that null on.
		/// </summary>
		public LEXSettingsService()
		{
		}

		public LEXSettingsService(IAppSettings appSettings)
		{
			this.Reset(appSettings);
		}

		public ILoadExtremesSetings LoadExtremesSetings { get; private set; }

		public void Reset(IAppSettings appSettings)
		{
			var loadExtremesSetings = (ILoadExtremesSetings)appSettings.GetSettings(SettingsType.LoadExtremes);
			this.LoadExtremesSetings = loadExtremesSetings;
		}

		public LEXResults CalculateLoadExtremes(ConnectionDataContract data)
		{
			LEXResults result = LEXCalculation.CalculateLoadExtremes(data, this.LoadExtremesSetings);

			return result;
		}
	}
}
