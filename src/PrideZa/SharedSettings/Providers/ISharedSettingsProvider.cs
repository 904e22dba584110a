namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Gives the shared settings of the connection application (steel code settings, report
/// defaults) to the services that need them.
/// </summary>
public interface ISharedSettingsProvider
{
}
