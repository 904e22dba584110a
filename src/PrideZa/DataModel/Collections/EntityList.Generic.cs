/*
 * Immutable list of entities in which each slot is an EntityCrate holding an id and possibly the
 * entity object itself. A list either owns its entities locally (built from an ImmutableList, no
 * accessor) or, after Attach, keeps only ids and resolves them through the IEntityAccessor passed
 * to EntityCrate.Fetch. Every modifying method builds a new crate array and returns a new list
 * through With, so the accessor carries over and the receiver is never changed. Searches, removals
 * by value and equality read elements through the indexer, the enumerator or the accessor, so
 * crates are resolved on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PrideZa.DataModel.Collections;

/// <summary>
/// CollectionBuilder lets C# collection expressions of this type be built by EntityList.Create.
/// </summary>
[DebuggerDisplay("Count = {Count}")]
[DebuggerTypeProxy(typeof(EntityListDebuggerProxy<>))]
[CollectionBuilder(typeof(EntityList), nameof(EntityList.Create))]
public class EntityList<T> : IImmutableList<T>, IEntityCollectionInternal, IEntityListInternal where T : Entity
{
    /// <summary>
    /// Accessor to resolve entities.
    /// If this is null, the entities are stored directly in the _items array.
    /// </summary>
    private readonly IEntityAccessor _entityAccessor;

    /// <summary>
    /// One crate per element, in list order; Count is its length.
    /// </summary>
    private readonly EntityCrate[] _items;

    /// <summary>
    /// Shared empty instance with no accessor; modifying it yields new lists, never changes it.
    /// </summary>
    public static EntityList<T> Empty { get; } = new EntityList<T>(null, Array.Empty<EntityCrate>());

    /// <summary>
    /// Each crate keeps both the id and the entity reference, so these items resolve without an
    /// accessor.
    /// </summary>
    public EntityList(ImmutableList<Entity> locals)
    {
        _items = new EntityCrate[locals.Count];
        for (int i = 0; i < locals.Count; i++)
        {
            _items[i] = new EntityCrate(locals[i].Id, locals[i]);
        }

        _entityAccessor = null;
    }

    // ReSharper disable once ConvertToPrimaryConstructor
    private EntityList(IEntityAccessor entityAccessor, EntityCrate[] items)
    {
        _entityAccessor = entityAccessor;
        _items = items;
    }

    /// <summary>
    /// Every modifying method returns through here, so the result resolves ids with the same
    /// accessor as this list.
    /// </summary>
    private EntityList<T> With(EntityCrate[] entities)
    {
        return new EntityList<T>(_entityAccessor, entities);
    }

    /// <summary>
    /// Throws when the crate cannot be resolved, naming its id, so callers of the indexer never see
    /// null.
    /// </summary>
    public T this[int index]
    {
        get
        {
            var res = _items[index].Fetch<T>(_entityAccessor);
            if (res is null)
            {
                throw new InvalidOperationException($"Entity with Id {_items[index].Id} not found.");
            }

            return res;
        }
    }

    public int Count => _items.Length;

    /// <summary>
    /// The new crate holds the entity directly even when this list is attached to an accessor.
    /// </summary>
    public EntityList<T> Add(T value)
    {
        var newItems = new EntityCrate[_items.Length + 1];
        Array.Copy(_items, newItems, _items.Length);
        newItems[_items.Length] = new EntityCrate(value.Id, value);
        return With(newItems);
    }
    
    public EntityList<T> AddRange(IEnumerable<T> items)
    {
        // Count() and the loop below each enumerate items, so the sequence must yield the same
        // elements both times.
        var newItems = new EntityCrate[_items.Length + items.Count()];
        for (int i = 0; i < _items.Length; i++)
        {
            newItems[i] = _items[i];
        }

        int index = _items.Length;
        foreach (var item in items)
        {
            newItems[index++] = new EntityCrate(item.Id, item);
        }

        return With(newItems);
    }

    public EntityList<T> AddRange(ReadOnlySpan<T> items)
    {
        // An empty span returns this same instance instead of a copy.
        if (items.IsEmpty)
        {
            return this;
        }

        var newItems = new EntityCrate[_items.Length + items.Length];
        for (int i = 0; i < _items.Length; i++)
        {
            newItems[i] = _items[i];
        }

        int index = _items.Length;
        foreach (var item in items)
        {
            newItems[index++] = new EntityCrate(item.Id, item);
        }

        return With(newItems);
    }

    public EntityList<T> Clear()
    {
        // Clearing an empty list returns this; otherwise the accessor is kept on the empty result.
        if (_items.Length == 0)
        {
            return this;
        }

        return new EntityList<T>(_entityAccessor, Array.Empty<EntityCrate>());
    }

    /// <summary>
    /// Yields whatever Fetch returns without the indexer's null check.
    /// </summary>
    public IEnumerator<T> GetEnumerator() =>
        _items.Select(x => x.Fetch<T>(_entityAccessor)).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// An empty list accepts index zero with count zero and returns -1.
    /// </summary>
    public int IndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer)
    {
        // index may equal Count, so an empty list accepts index 0 with count 0.
        if (index < 0 || index > _items.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        // endIndex is exclusive: index 2 with count 3 checks 2, 3 and 4 and needs Count of at
        // least 5.
        var endIndex = index + count;
        if (count < 0 || endIndex > _items.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(count));
        }

        equalityComparer ??= EqualityComparer<T>.Default;

        for (int i = index; i < endIndex; i++)
        {
            // Goes through the indexer, so an unresolvable element in the range throws instead of
            // being skipped.
            if (equalityComparer.Equals(this[i], item))
            {
                return i;
            }
        }

        return -1;
    }

    public EntityList<T> Insert(int index, T element)
    {
        // Uses custom Copy as BCL copies make an inlining fuss and inline the whole CopyTo
        // which is way too expensive.

        var newItems = new EntityCrate[_items.Length + 1];
        // pos runs one ahead after index: inserting at 1 into [A, B, C] writes A to 0, skips 1,
        // then B to 2 and C to 3.
        int pos = 0;
        for (int i = 0; i < _items.Length; i++)
        {
            if (i == index) pos++;
            newItems[pos] = _items[i];
            pos++;
        }

        // Fills the gap left by the loop; with index equal to Count the loop never skips, so this
        // fills the last slot.
        newItems[index] = new EntityCrate(element.Id, element);

        return With(newItems);
    }

    public EntityList<T> InsertRange(int index, IEnumerable<T> items)
    {
        // Uses custom Copy as BCL copies make an inlining fuss and inline the whole CopyTo
        // which is way too expensive.

        var newItems = new EntityCrate[_items.Length + items.Count()];
        // New items are written just before the old element at index, shifting it and all later
        // ones back by the count of items.
        int pos = 0;
        for (int i = 0; i < _items.Length; i++)
        {
            if (i == index)
            {
                foreach (var item in items)
                {
                    newItems[pos++] = new EntityCrate(item.Id, item);
                }
            }

            newItems[pos++] = _items[i];
        }

        // Inserting at the end never matches i in the loop, so the items are appended here.
        if (index == _items.Length)
        {
            foreach (var item in items)
            {
                newItems[pos++] = new EntityCrate(item.Id, item);
            }
        }

        return With(newItems);
    }

    public int LastIndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer)
    {
        // index must name an existing element, so an empty list always throws here.
        if (index < 0 || index >= _items.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        // endIndex is the last index searched. For example, index 4 with count 3 searches 4 down
        // to 2.
        var endIndex = (index - count + 1);
        if (count < 0 || endIndex < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(count));
        }

        equalityComparer ??= EqualityComparer<T>.Default;
        for (int i = index; i >= endIndex; i--)
        {
            if (equalityComparer.Equals(this[i], item))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Only the first equal element is removed; later duplicates stay.
    /// </summary>
    public EntityList<T> Remove(T value, IEqualityComparer<T>? equalityComparer)
    {
        equalityComparer ??= EqualityComparer<T>.Default;
        var index = IndexOf(value, 0, _items.Length, equalityComparer);
        if (index < 0)
        {
            return this;
        }

        return RemoveAt(index);
    }
    
    public EntityList<T> RemoveAll(Predicate<T> match)
    {
        var items = new List<EntityCrate>();
        foreach (var x in _items)
        {
            // Uses the crate's own entity first and asks the accessor only for id-only crates;
            // with no accessor such a crate gives null.
            var itemEnt = x.Entity ?? _entityAccessor?.GetById<T>(x.Id);
            if (itemEnt != null)
            {
                // Crates are kept when match is false, so the result keeps the original order
                // minus matching elements.
                if (!match((T)itemEnt))
                {
                    items.Add(x);
                }
            }
            else
            {
                // Entity not found, keep the item.
                items.Add(x);
            }
        }

        var newItems = new EntityCrate[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            newItems[i] = items[i];
        }

        return With(newItems);
    }

    public EntityList<T> RemoveAt(int index)
    {
        return RemoveRange(index, 1);
    }

    public EntityList<T> RemoveRange(IEnumerable<T> items, IEqualityComparer<T>? equalityComparer)
    {
        equalityComparer ??= EqualityComparer<T>.Default;

        var newItems = new List<EntityCrate>();
        foreach (var item in _items)
        {
            // Id-only crates are resolved with GetByIdOrThrow rather than the nullable lookup used
            // by RemoveAll.
            var itemEnt = item.Entity != null ? (T)item.Entity : _entityAccessor.GetByIdOrThrow<T>(item.Id);
            // Every element equal to any of items is dropped, including duplicates; items is
            // enumerated once per element.
            if (!items.Any(x => equalityComparer.Equals(x, itemEnt)))
            {
                newItems.Add(item);
            }
        }

        var array = new EntityCrate[newItems.Count];
        for (int i = 0; i < newItems.Count; i++)
        {
            array[i] = newItems[i];
        }

        return With(array);
    }

    public EntityList<T> RemoveRange(int index, int count)
    {
        var newItems = new EntityCrate[_items.Length - count];
        int pos = 0;
        for (int i = 0; i < _items.Length; i++)
        {
            // Keeps elements outside the half-open range: Count 5, index 1, count 2 keeps elements
            // 0, 3 and 4.
            if (i < index || i >= (index + count))
            {
                newItems[pos] = _items[i];
                pos++;
            }
        }

        return With(newItems);
    }

    /// <summary>
    /// Only the first element equal to oldValue is replaced, through SetItem.
    /// </summary>
    public EntityList<T> Replace(T oldValue, T newValue, IEqualityComparer<T>? equalityComparer)
    {
        equalityComparer ??= EqualityComparer<T>.Default;
        var index = IndexOf(oldValue, 0, _items.Length, equalityComparer);
        if (index < 0)
        {
            return this;
        }

        return SetItem(index, newValue);
    }

    public EntityList<T> SetItem(int index, T value)
    {
        var newItems = new EntityCrate[_items.Length];
        for (int i = 0; i < _items.Length; i++)
        {
            newItems[i] = _items[i];
        }

        // The replacement crate holds the value directly, like Add.
        newItems[index] = new EntityCrate(value.Id, value);

        return With(newItems);
    }

    IEnumerable<Entity> IEntityCollectionInternal.GetLocalEntities()
    {
        // OfType drops crates without an entity object, so only locally held entities are
        // returned.
        return _items.Select(x => x.Entity).OfType<Entity>();
    }

    IEntityListInternal IEntityListInternal.Attach(IEntityAccessor entityAccessor)
    {
        // Attaching to the accessor the list already uses returns this unchanged.
        if (
            ReferenceEquals(_entityAccessor, entityAccessor) // same accessor, no need to attach
        )
        {
            return this;
        }

        // do not copy items but convert them to EntityCrate
        var convertedItems = new EntityCrate[_items.Length];
        for (int i = 0; i < _items.Length; i++)
        {
            // The new crates keep only ids, so every read of the attached list goes through the
            // new accessor.
            convertedItems[i] = new EntityCrate(_items[i].Id);
        }

        return new EntityList<T>(entityAccessor, convertedItems);
    }

    EntityList<T1> IEntityListInternal.Cast<T1>()
    {
        // Generic classes are invariant, so this succeeds only when T1 is exactly T.
        if (this is EntityList<T1> res)
        {
            return res;
        } 
        
        throw new InvalidCastException($"Cannot cast EntityList to {typeof(T)}");
    }


    #region IImmutableList<T> methods

    /// <summary>
    /// Each explicit interface member forwards to the public method of the same name, which returns
    /// EntityList&lt;T&gt;.
    /// </summary>
    IImmutableList<T> IImmutableList<T>.Add(T value) => Add(value);

    IImmutableList<T> IImmutableList<T>.AddRange(IEnumerable<T> items) => AddRange(items);

    IImmutableList<T> IImmutableList<T>.Clear() => Clear();

    int IImmutableList<T>.IndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer) =>
        IndexOf(item, index, count, equalityComparer);

    IImmutableList<T> IImmutableList<T>.Insert(int index, T element) => Insert(index, element);

    IImmutableList<T> IImmutableList<T>.InsertRange(int index, IEnumerable<T> items) => InsertRange(index, items);

    int IImmutableList<T>.LastIndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer) =>
        LastIndexOf(item, index, count, equalityComparer);

    IImmutableList<T> IImmutableList<T>.Remove(T value, IEqualityComparer<T>? equalityComparer) =>
        Remove(value, equalityComparer);

    IImmutableList<T> IImmutableList<T>.RemoveAll(Predicate<T> match) => RemoveAll(match);

    IImmutableList<T> IImmutableList<T>.RemoveAt(int index) => RemoveAt(index);

    IImmutableList<T> IImmutableList<T>.RemoveRange(IEnumerable<T> items, IEqualityComparer<T>? equalityComparer) =>
        RemoveRange(items, equalityComparer);

    IImmutableList<T> IImmutableList<T>.RemoveRange(int index, int count) => RemoveRange(index, count);

    IImmutableList<T> IImmutableList<T>.Replace(T oldValue, T newValue, IEqualityComparer<T>? equalityComparer) =>
        Replace(oldValue, newValue, equalityComparer);

    IImmutableList<T> IImmutableList<T>.SetItem(int index, T value) => SetItem(index, value);

    #endregion

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(obj, this))
        {
            return true;
        }

        if (obj is not EntityList<T> other)
        {
            return false;
        }

        // Compares resolved elements in order with T's default equality, so two lists are equal
        // when their elements match even if one holds entities and the other only ids.
        return this.SequenceEqual(other);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        // Hashes every resolved element in order, matching the element-wise comparison in Equals.
        foreach (var item in this)
        {
            hashCode.Add(item);
        }

        return hashCode.ToHashCode();
    }
}
