using PrideZa.License.Auth;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>Reserves and releases seats.</summary>
	public interface ISeatReservationService
	{
		Task<ISeatReservation> ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode = EmbeddedOperationMode.StandaloneMode);

		Task ReleaseSeatForAllAppsAsync(ISeatStatus seatStatus, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode);
	}
}
