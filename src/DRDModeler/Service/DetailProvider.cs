using CI;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DRDModeler.Service;

public class DetailProvider : IProvider, IReadOnlyProvider, IWriteOnlyProvider
{
    private Dictionary<string, object> sharedSettings;
    public DetailProvider(Dictionary<string, object> sharedSettings)
    {
        this.sharedSettings = sharedSettings;
    }

    /// <summary>
    /// Returns values whose string keys cast to a requested Key; the result follows dictionary
    /// order, not key order.
    /// </summary>
    public Task<List<object>> FetchAsync(SortedSet<Key> keys, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(sharedSettings.Where(setting => keys.Contains((Key)setting.Key))
                .Select(setting => setting.Value)
                .ToList());
    }
    public Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default)
    {
        items.ForEach(item =>
        {
            // Entries are stored under the key's string form, overwriting any existing value with
            // the same string.
            string key = item.Key.ToString();

            sharedSettings[key] = item.Value;
        });
        return Task.CompletedTask;
    }
}
