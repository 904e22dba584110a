/*
 * Logs a requested feature's identifier, state and license type at information level.
 */
namespace Licensing
{
    using PrideZa.Diagnostics;
    using PrideZa.License.Seat;

    public sealed partial class LicenseViewModel
    {
        private void LogFeatureRequest(IRequestedFeature feature)
        {
            // The message template comes from a resource lookup, and the three values fill its
            // placeholders in order.
            logger.LogInformation(
                Resources2.GetString(5201),
                feature.FeatureId,
                feature.FeatureState,
                feature.LicenseType);
        }
    }
}
