using System.Globalization;
using PrideZa.SteelCommon.Translations.Explanations;

namespace PrideZa.Connections.Report.Providers;

/// <summary>
/// Provides resources based on the current version.
/// </summary>
public class ExplanationsResourceProvider : ResourceProvider, IExplanationsResourceProvider
{
    /// <summary>
    /// Constructs <see cref="ExplanationsResourceProvider" /> based on
    /// culture info.
    /// </summary>
    /// <param name="cultureInfo">Culture info.</param>
    public ExplanationsResourceProvider(CultureInfo cultureInfo) : base(cultureInfo, Explanations.ResourceManager)
    {
    }
}
