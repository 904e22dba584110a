/*
 * Exposes load-extremes settings, rebuilds them from IAppSettings through Reset, and computes
 * LEXResults for one ConnectionDataContract.
 */
using CI.ApplicationSettings.LoadExtremes;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
    public interface ILEXSettingsService
    {
        ILoadExtremesSetings LoadExtremesSetings { get; }

        void Reset(IAppSettings appSettings);

        LEXResults CalculateLoadExtremes(ConnectionDataContract data);
    }
}
