/*
 * Thread-safe map whose values can be read only once: TryGet removes the entry, and Add keeps the
 * first value when a key is added twice.
 */
using System.Collections.Concurrent;

namespace PrideZa.PluginSystem;

internal class SingleUseStore<TKey, TValue>
{
    private readonly ConcurrentDictionary<TKey, TValue> _data = new();

    public void Add(TKey key, TValue value)
    {
        _data.TryAdd(key, value);
    }

    public bool TryGet(TKey key, out TValue value)
    {
        return _data.TryRemove(key, out value);
    }
}
