using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

public interface IWriteOnlyProvider : IProvider
{
	Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default);
}
