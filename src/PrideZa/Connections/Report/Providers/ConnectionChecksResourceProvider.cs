using System.Globalization;
using ConModeler.Properties;

namespace PrideZa.Connections.Report.Providers;

/// <summary>
/// Provides resources based on the current version.
/// </summary>
public class ConnectionChecksResourceProvider : ResourceProvider, IConnectionChecksResourceProvider
{
    /// <summary>
    /// Constructs <see cref="ConnectionChecksResourceProvider" /> based on
    /// culture info.
    /// </summary>
    /// <param name="cultureInfo">Culture info.</param>
    public ConnectionChecksResourceProvider(CultureInfo cultureInfo) : base(cultureInfo, Resources.ResourceManager)
    {
    }
}
