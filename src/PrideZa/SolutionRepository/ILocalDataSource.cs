using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository;

/// <summary>
/// Predefined design data and pictures read from local resources.
/// </summary>
public interface ILocalDataSource
{
	Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData);

	/// <summary>
	/// Gets one picture by identifier from the predefined set.
	/// </summary>
	Task<byte[]> GetPictureFromPredefinedSetAsync(Guid pictureId);

	/// <summary>
	/// Gets pictures for multiple design items from the predefined local resources.
	/// <br />Returns a dictionary of designItemId to image bytes. Missing or failed items are omitted.
	/// </summary>
	/// <param name="pictureIds">Design item identifiers of the images to fetch.</param>
	/// <param name="cancellationToken">Token for cancelling the operation.</param>
	Task<IDictionary<Guid, byte[]>> GetPicturesFromPredefinedSetAsync(IEnumerable<Guid> pictureIds, CancellationToken cancellationToken);

	/// <summary>
	/// Use this to avoid a failing load when the picture is not part of the predefined set.
	/// </summary>
	bool CanGetPictureFromPredefienedSet(Guid pictureId);
}
