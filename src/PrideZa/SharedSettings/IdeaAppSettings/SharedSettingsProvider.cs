using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.IdeaAppSettings;

/// <summary>
/// The connection application's shared settings provider; its callers here read nothing from it.
/// </summary>
public class SharedSettingsProvider : ISharedSettingsProvider
{
}
