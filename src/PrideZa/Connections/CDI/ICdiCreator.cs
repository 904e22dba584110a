/*
 * Asynchronously builds CdiPublishData for one connection id from blob storage.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.Public;
using System.Threading.Tasks;

namespace PrideZa.Connections.CDI
{
	public interface ICdiCreator
	{
		Task<CdiPublishData> CreateCdiPublishDataAsync(IBlobStorage blobStorage, int connectionId);
	}
}
