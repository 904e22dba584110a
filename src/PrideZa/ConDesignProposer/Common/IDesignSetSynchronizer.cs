using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Brings the design sets of the connection library into the repository, from the cloud or
	/// from the local cache.
	/// </summary>
	public interface IDesignSetSynchronizer
	{
		Task PullAllDataFromCloudAsync(CancellationToken cancellationToken);

		Task LoadAllDataFromCacheAsync(CancellationToken cancellationToken);
	}
}
