using PrideZa.License.Auth;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>Tells whether a seat is reserved and reserves one.</summary>
	public interface ISeatStatusProvider
	{
		Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken = default);

		Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken = default);
	}
}
