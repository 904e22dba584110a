using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	/// <summary>Tells whether a seat is reserved and reserves one.</summary>
	public interface ISeatStatusProvider
	{
		Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

		Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken);
	}
}
