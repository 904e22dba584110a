using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// The connection design items and sets the proposer offers: the local ones and those pulled
	/// from the cloud.
	/// </summary>
	public interface IConDesignRepository
	{
		IEnumerable<ConDesignItem> LocalConDesignItems { get; }

		IQueryable<ConDesignItem> ConDesignItems { get; }

		IQueryable<ConDesignSet> ConDesignSets { get; }

		Task InitializeIdeaSetAsync();

		/// <summary>Pictures of the design items in one batch, by design item id; missing or failed items are omitted.</summary>
		Task<IDictionary<Guid, byte[]>> GetPicturesByDesignItemsIdsAsync(IEnumerable<Guid> designItemIds, CancellationToken cancellationToken);
	}
}
