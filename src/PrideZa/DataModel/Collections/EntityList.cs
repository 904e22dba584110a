/*
 * Offers factory methods that build EntityList instances from nothing, one item, an array, a span
 * or any sequence, and a debugger view that shows a list's elements.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PrideZa.DataModel.Collections;

public static class EntityList
{
    public static EntityList<T> Create<T>()
        where T : Entity
    {
        return EntityList<T>.Empty;
    }

    public static EntityList<T> Create<T>(T item)
        where T : Entity
    {
        return EntityList<T>.Empty.Add(item);
    }

    public static EntityList<T> Create<T>(params T[] items)
        where T : Entity
    {
        return Create<T>(items.AsSpan());
    }

    public static EntityList<T> Create<T>(ReadOnlySpan<T> items)
        where T : Entity
    {
        return EntityList<T>.Empty.AddRange(items);
    }

    public static EntityList<T> CreateRange<T>(IEnumerable<T> item)
        where T : Entity
    {
        return EntityList<T>.Empty.AddRange(item);
    }

    /// <summary>
    /// An input that already is an EntityList is returned unchanged instead of being copied.
    /// </summary>
    public static EntityList<T> ToEntityList<T>(this IEnumerable<T> items)
        where T : Entity
    {
        if (items is EntityList<T> entityList)
            return entityList;

        return EntityList<T>.Empty.AddRange(items);
    }
}

/// <summary>
/// RootHidden shows the array's elements directly under the list in the debugger. The array is
/// built by enumerating the list on first access and then reused.
/// </summary>
internal sealed class EntityListDebuggerProxy<T>(EntityList<T> entityList)
    where T : Entity
{
    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    public T[] Contents => _cachedContents ??= [.. entityList];

    private T[]? _cachedContents;
}
