using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

public interface IReadOnlyProvider : IProvider
{
	/// <summary>
	/// Values of the keys in key order, null for a key the provider does not hold.
	/// </summary>
	Task<List<object>> FetchAsync(SortedSet<Key> keys, CancellationToken cancellationToken = default);
}
