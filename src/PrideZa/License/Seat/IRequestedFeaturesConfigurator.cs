using PrideZa.License.Tools;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>Configures which features are requested.</summary>
	public interface IRequestedFeaturesConfigurator
	{
		Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesAsync(bool forceUpdateFromWeb, CancellationToken cancellationToken);

		Task<List<IFeatureSeatStatus>> GetAllAvailableSeatStatus();

		Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesInternalAsync(IConfigurationOptionsV2 configurationOptions, bool forceUpdateFromWeb, CancellationToken cancellationToken);
	}
}
