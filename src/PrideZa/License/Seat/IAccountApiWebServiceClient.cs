using PrideZa.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	/// <summary>Client of the account web service that reserves, refreshes and releases seats.</summary>
	public interface IAccountApiWebServiceClient
	{
		Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId);

		Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken);

		Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken);

		Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken);

		Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken);

		Task<User> GetMeAsync(CancellationToken cancellationToken);
	}
}
