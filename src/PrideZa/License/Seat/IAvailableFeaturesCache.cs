using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>The features available to the user, cached.</summary>
	public interface IAvailableFeaturesCache
	{
		Task<List<IFeature>> GetAvailableFeaturesCachedAsync(string hardwareId, CancellationToken cancellationToken);

		Task<List<IFeature>> GetAvailableFeaturesOnlineAsync(string hardwareId, CancellationToken cancellationToken);

		Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, bool forceUpdateFromWeb, CancellationToken cancellationToken);
	}
}
