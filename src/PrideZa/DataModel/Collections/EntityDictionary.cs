/*
 * Stores entities under keys as an immutable dictionary that keeps only each entity's ID per key,
 * plus a map from ID to entities that were added locally. Reads resolve an ID through the local
 * map first, then through an attached entity accessor, and fail when neither has it. Every change
 * returns a new instance built through With, which carries the accessor over. Attach swaps in an
 * accessor and drops the local map, so after attaching every value is read from the accessor by
 * ID.
 */
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Collections;

using System.Collections;

public static class EntityDictionary
{
    /// <summary>
    /// Returns the shared Empty instance rather than allocating, so all empty dictionaries of one
    /// type are the same object.
    /// </summary>
    public static EntityDictionary<TKey, TValue> Create<TKey, TValue>()
        where TValue : Entity
    {
        return EntityDictionary<TKey, TValue>.Empty;
    }

    public static EntityDictionary<TKey, TValue> Create<TKey, TValue>(TKey key, TValue value)
        where TValue : Entity
    {
        return EntityDictionary<TKey, TValue>.Empty.Add(key, value);
    }

    public static EntityDictionary<TKey, TValue> Create<TKey, TValue>(params KeyValuePair<TKey, TValue>[] items)
        where TValue : Entity
    {
        return Create<TKey, TValue>(items.AsSpan());
    }

    /// <summary>
    /// This is the overload the CollectionBuilder attribute targets, so a collection expression
    /// such as [pair1, pair2] is built here by adding each pair to Empty in order.
    /// </summary>
    public static EntityDictionary<TKey, TValue> Create<TKey, TValue>(ReadOnlySpan<KeyValuePair<TKey, TValue>> items)
        where TValue : Entity
    {
        return EntityDictionary<TKey, TValue>.Empty.AddRange(items);
    }

    public static EntityDictionary<TKey, TValue> CreateRange<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> items)
        where TValue : Entity
    {
        return EntityDictionary<TKey, TValue>.Empty.AddRange(items);
    }

    /// <summary>
    /// An input that already is an EntityDictionary is returned as the same instance, so its
    /// accessor and comparer are kept instead of being rebuilt.
    /// </summary>
    public static EntityDictionary<TKey, TValue> ToEntityDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> items)
        where TValue : Entity
    {
        if (items is EntityDictionary<TKey, TValue> entityDictionary)
            return entityDictionary;

        return EntityDictionary<TKey, TValue>.Empty.AddRange(items);
    }
}

[CollectionBuilder(typeof(EntityDictionary), nameof(EntityDictionary.Create))]
[DebuggerDisplay("Count = {Count}")]
public class EntityDictionary<TKey, TValue> : IImmutableDictionary<TKey, TValue>, IEntityCollectionInternal, IEntityDictionaryInternal
    where TValue : Entity
{
    /// <summary>
    /// Shared starting point for every factory; being immutable, it is never changed by Add or any
    /// other method.
    /// </summary>
    public static readonly EntityDictionary<TKey, TValue> Empty = new();

    private readonly IEntityAccessor? _entityAccessor;
    /// <summary>
    /// Maps each key to the Id of its value; this map alone decides Count, Keys and ContainsKey.
    /// </summary>
    private readonly ImmutableHashMap<TKey, Guid> _items; // key to id
    /// <summary>
    /// Holds entities added locally, keyed by Id; an ID missing here is looked up through
    /// _entityAccessor.
    /// </summary>
    private readonly ImmutableHashMap<Guid, TValue> _locals; // id to local entity

    public TValue this[TKey key]
    {
        get
        {
            var id = _items[key];
            // A local entity wins over the accessor, so a value added locally is returned even
            // when the accessor also knows that ID.
            if (_locals.TryGetValue(id, out var entity))
                return entity;

            // The key exists but its entity is neither local nor reachable, so this reports a
            // missing key even though ContainsKey would return true.
            if (_entityAccessor is null)
                throw new KeyNotFoundException();

            return _entityAccessor.GetByIdOrThrow<TValue>(id);
        }
    }

    private EntityDictionary()
    {
        IEqualityComparer<TKey> comparer;
        // The ID comparer is picked only when TKey is exactly Entity; a derived entity type as key
        // gets EqualityComparer<TKey>.Default instead.
        if (typeof(TKey) == typeof(Entity))
        {
            // Entities are compared by ID.
            comparer = (IEqualityComparer<TKey>)EntityIdComparer.Instance;
        }
        else
        {
            comparer = EqualityComparer<TKey>.Default;
        }

        _items = ImmutableHashMap<TKey, Guid>.Create(comparer);
        _locals = ImmutableHashMap<Guid, TValue>.Empty;
    }

    private EntityDictionary(IEntityAccessor? entityAccessor, ImmutableHashMap<TKey, Guid> items, ImmutableHashMap<Guid, TValue> locals)
    {
        _entityAccessor = entityAccessor;
        _items = items;
        _locals = locals;
    }

    /// <summary>
    /// Rebuilds the key map under the new comparer while keeping the same locals and accessor.
    /// </summary>
    public EntityDictionary<TKey, TValue> WithComparer(IEqualityComparer<TKey> comparer)
    {
        return With(_items.WithComparer(comparer), _locals);
    }

    public EntityDictionary<TKey, TValue> Add(TKey key, TValue value)
    {
        // Stores the value twice: its Id under the key and the entity itself under that Id.
        return With(_items.Add(key, value.Id), _locals.Add(value.Id, value));
    }

    /// <summary>
    /// Threads both maps through the loop and builds a single new instance at the end, instead of
    /// one per pair.
    /// </summary>
    public EntityDictionary<TKey, TValue> AddRange(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
    {
        var items = _items;
        var locals = _locals;
        foreach (var pair in pairs)
        {
            items = items.Add(pair.Key, pair.Value.Id);
            locals = locals.Add(pair.Value.Id, pair.Value);
        }
        return With(items, locals);
    }

    public EntityDictionary<TKey, TValue> AddRange(ReadOnlySpan<KeyValuePair<TKey, TValue>> pairs)
    {
        var items = _items;
        var locals = _locals;
        foreach (var pair in pairs)
        {
            items = items.Add(pair.Key, pair.Value.Id);
            locals = locals.Add(pair.Value.Id, pair.Value);
        }
        return With(items, locals);
    }

    public EntityDictionary<TKey, TValue> Clear()
    {
        if (_items.Count == 0)
            return this;

        // Keys are removed one by one from the current map, so its key comparer is kept after Clear.
        var items = _items;
        foreach (var pair in _items)
            items = items.Remove(pair.Key);
        // The accessor is kept, but all locals are dropped, since no key refers to them any more.
        return new EntityDictionary<TKey, TValue>(_entityAccessor, items, ImmutableHashMap<Guid, TValue>.Empty);
    }

    /// <summary>
    /// A key whose entity is neither local nor reachable through an accessor yields false.
    /// Otherwise the found entity is compared to pair.Value with TValue's default equality, not by
    /// Id alone.
    /// </summary>
    public bool Contains(KeyValuePair<TKey, TValue> pair)
    {
        if (_items.TryGetValue(pair.Key, out var entityId))
        {
            if (_locals.TryGetValue(entityId, out var value))
                return EqualityComparer<TValue>.Default.Equals(value, pair.Value);

            if (_entityAccessor is not null)
            {
                var entity = _entityAccessor.GetById<TValue>(entityId);
                return EqualityComparer<TValue>.Default.Equals(entity, pair.Value);
            }
        }

        return false;
    }

    public bool ContainsKey(TKey key)
    {
        return _items.ContainsKey(key);
    }

    /// <summary>
    /// Values are resolved lazily while iterating in the key map's order, so a missing accessor
    /// only throws when an entry that isn't local is reached, after earlier pairs were already
    /// yielded.
    /// </summary>
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        foreach (var pair in _items)
        {
            var key = pair.Key;
            var entityId = pair.Value;

            if (_locals.TryGetValue(entityId, out var value))
            {
                yield return new KeyValuePair<TKey, TValue>(key, value);
            }
            else
            {
                if (_entityAccessor == null)
                {
                    throw new InvalidOperationException();
                }

                yield return new KeyValuePair<TKey, TValue>(key, _entityAccessor.GetByIdOrThrow<TValue>(entityId));
            }
        }
    }

    /// <summary>
    /// An absent key returns this same instance, so callers can test for no change by reference.
    /// </summary>
    public EntityDictionary<TKey, TValue> Remove(TKey key)
    {
        if (!_items.TryGetValue(key, out var id))
        {
            // not found, no change neccessary
            return this;
        }

        var items = _items.Remove(key);
        // The entity is dropped from locals by the Id the key pointed to.
        var locals = _locals.Remove(id);
        return With(items, locals);
    }

    public EntityDictionary<TKey, TValue> RemoveRange(IEnumerable<TKey> keys)
    {
        var items = _items;
        var locals = _locals;
        foreach (var key in keys)
        {
            // Each key is looked up in the map built so far, so a key repeated in keys is removed
            // once and then skipped.
            if (items.TryGetValue(key, out var id))
            {
                items = items.Remove(key);
                locals = locals.Remove(id);
            }
        }
        return With(items, locals);
    }

    /// <summary>
    /// Example: key k maps to an entity with Id A and is set to one with Id B; A leaves locals, B
    /// is added, and k now maps to B. If the old and new entity share an Id, removing first lets
    /// the Add succeed.
    /// </summary>
    public EntityDictionary<TKey, TValue> SetItem(TKey key, TValue value)
    {
        if (_items.TryGetValue(key, out var entityId))
        {
            // remove old entity from locals
            var locals = _locals.Remove(entityId);

            locals = locals.Add(value.Id, value);
            var items = _items.SetItem(key, value.Id);
            return With(items, locals);
        }
        else
        {
            return Add(key, value);
        }
    }

    public EntityDictionary<TKey, TValue> SetItems(IEnumerable<KeyValuePair<TKey, TValue>> items)
    {
        var newItems = _items;
        var locals = _locals;

        foreach (var item in items)
        {
            // Checking newItems rather than _items means a key set twice in one call has its first
            // new value removed from locals before the second is stored.
            if (newItems.TryGetValue(item.Key, out var entityId))
            {
                // remove old entity from locals
                locals = locals.Remove(entityId);
            }

            newItems = newItems.SetItem(item.Key, item.Value.Id);
            locals = locals.Add(item.Value.Id, item.Value);
        }

        return With(newItems, locals);
    }

    /// <summary>
    /// Returns false both for an unknown key and for a known key whose entity can't be found,
    /// either because there is no accessor or because GetById returned null.
    /// </summary>
    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        if (!_items.TryGetValue(key, out var id))
        {
            value = default;
            return false;
        }

        if (_locals.TryGetValue(id, out value))
            return true;

        if (_entityAccessor is null)
        {
            value = default;
            return false;
        }

        value = _entityAccessor.GetById<TValue>(id);
        return value is not null;
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.Add(TKey key, TValue value)
    {
        return Add(key, value);
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.AddRange(IEnumerable<KeyValuePair<TKey, TValue>> pairs)
    {
        return AddRange(pairs);
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.Clear()
    {
        return Clear();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.Remove(TKey key)
    {
        return Remove(key);
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.RemoveRange(IEnumerable<TKey> keys)
    {
        return RemoveRange(keys);
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.SetItem(TKey key, TValue value)
    {
        return SetItem(key, value);
    }

    IImmutableDictionary<TKey, TValue> IImmutableDictionary<TKey, TValue>.SetItems(IEnumerable<KeyValuePair<TKey, TValue>> items)
    {
        return SetItems(items);
    }

    /// <summary>
    /// Attaching the same accessor again is a no-op. A different one empties locals, so every value
    /// is then fetched through it by Id.
    /// </summary>
    IEntityDictionaryInternal IEntityDictionaryInternal.Attach(IEntityAccessor entityAccessor)
    {
        if (ReferenceEquals(_entityAccessor, entityAccessor))
            return this;

        return new EntityDictionary<TKey, TValue>(entityAccessor, _items, ImmutableHashMap<Guid, TValue>.Empty);
    }

    /// <summary>
    /// Succeeds only when the runtime type already is EntityDictionary&lt;TKey1, TValue1&gt;; no
    /// element conversion is attempted.
    /// </summary>
    EntityDictionary<TKey1, TValue1> IEntityDictionaryInternal.Cast<TKey1, TValue1>()
    {
        if (this is EntityDictionary<TKey1, TValue1> dictionary)
            return dictionary;

        throw new InvalidCastException($"Cannot cast EntityDictionary<{typeof(TKey).Name}, {typeof(TValue).Name}> to EntityDictionary<{typeof(TKey1).Name}, {typeof(TValue1).Name}>.");
    }

    /// <summary>
    /// Yields only entities held in locals; values that resolve through the accessor are not
    /// included.
    /// </summary>
    public IEnumerable<Entity> GetLocalEntities()
    {
        return _locals.Select(x => x.Value);
    }

    private EntityDictionary<TKey, TValue> With(ImmutableHashMap<TKey, Guid> items, ImmutableHashMap<Guid, TValue> locals)
    {
        return new EntityDictionary<TKey, TValue>(_entityAccessor, items, locals);
    }

    /// <summary>
    /// Keys come from the key map alone and never touch the accessor.
    /// </summary>
    public IEnumerable<TKey> Keys => _items.Select(x => x.Key);

    public IEnumerable<TValue> Values
    { 
        get
        {
            foreach (var id in _items.Select(x => x.Value))
            {
                if (_locals.TryGetValue(id, out var entity))
                    yield return entity;
                else
                {
                    if (_entityAccessor == null)
                        throw new InvalidOperationException();

                    yield return _entityAccessor.GetByIdOrThrow<TValue>(id);
                }
            }
        }
    }

    public int Count => _items.Count;

    /// <summary>
    /// TryGetKey always throws, so callers through IImmutableDictionary can't ask for the stored
    /// key.
    /// </summary>
    bool IImmutableDictionary<TKey, TValue>.TryGetKey(TKey equalKey, out TKey actualKey)
    {
        throw new NotSupportedException();
    }
}
