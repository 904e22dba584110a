/*
 * Keeps entities by id together with a reverse index of id lists, and applies each change to fresh
 * copies of both under a lock before swapping them in. If Apply throws, the copies are discarded
 * and the dictionaries already published stay as they were.
 */
using System.Linq;
using PrideZa.DataModel.Changes;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel;

/// <summary>
/// Writes replace the whole dictionaries, so readers holding an old Data instance are unaffected.
/// </summary>
internal class Storage : IExecutorTarget
{
    internal Dictionary<Guid, Entity> Data { get; private set; }
    internal Dictionary<Guid, List<Guid>> ReverseIndex { get; private set; }
    private readonly object _lock = new();

    public Storage()
    {
        Data = new Dictionary<Guid, Entity>();
        ReverseIndex = new Dictionary<Guid, List<Guid>>();
    }
    
    public Storage(IEnumerable<Entity> initialData) : this()
    {
        lock (_lock)
        {
            // Capacity is reserved only when the count is known without enumerating, so a lazy
            // sequence is not walked an extra time here.
            if (initialData.TryGetNonEnumeratedCount(out var count))
            {
                Data.EnsureCapacity(count);
            }
            
            new EntitiesSaved(initialData).Apply(Data, ReverseIndex);
        }
    }

    public Storage(Storage other)
    {
        lock (other._lock)
        {
            Data = new Dictionary<Guid, Entity>(other.Data);
            // Each reverse-index list is copied, so edits to this storage's lists never reach the
            // source, while entity instances are shared.
            ReverseIndex = other.ReverseIndex.ToDictionary(x => x.Key, x => new List<Guid>(x.Value));
        }
    }

    public IEnumerable<Guid> ApplyChange(IChange change)
    {
        lock (_lock)
        {
            // isolate changes by coping
            var dataCopy = new Dictionary<Guid, Entity>(this.Data);
            var reverseIndexCopy = this.ReverseIndex.ToDictionary(x => x.Key, x => new List<Guid>(x.Value));
            var result = change.Apply(dataCopy, reverseIndexCopy);
            // The new dictionaries are published only after Apply succeeds.
            Data = dataCopy;
            ReverseIndex = reverseIndexCopy;
            return result;
        }
    }
}
