using System.Globalization;
using PrideZa.SteelCommon.Translations.SharedSettings;

namespace PrideZa.Connections.Report.Providers;

/// <summary>
/// Provides resources based on the current version.
/// </summary>
public class SharedSettingsResourceProvider : ResourceProvider, ISharedSettingsResourceProvider
{
    /// <summary>
    /// Constructs <see cref="SharedSettingsResourceProvider" /> based on
    /// culture info.
    /// </summary>
    /// <param name="cultureInfo">Culture info.</param>
    public SharedSettingsResourceProvider(CultureInfo cultureInfo) : base(cultureInfo, Resources.ResourceManager)
    {
    }
}
