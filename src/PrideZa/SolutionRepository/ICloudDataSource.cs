using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository;

/// <summary>
/// Remote source of design data and design item pictures, with cancellation on every call.
/// </summary>
public interface ICloudDataSource
{
	/// <summary>
	/// refreshData asks for current data instead of a previously fetched snapshot.
	/// </summary>
	Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData, CancellationToken cancellationToken);

	/// <summary>
	/// Fetches the picture for one design item by its identifier.
	/// </summary>
	Task<byte[]> GetPictureAsync(Guid designItemId, CancellationToken cancellationToken);

	/// <summary>
	/// Gets pictures for design items in a single batch request.
	/// </summary>
	/// <param name="designItemIds">Design item identifiers to fetch.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Dictionary of designItemId to image bytes. Missing or failed items are omitted.</returns>
	Task<IDictionary<Guid, byte[]>> GetPicturesByDesignItemsIdsAsync(IEnumerable<Guid> designItemIds, CancellationToken cancellationToken);
}
