/*
 * Builds a sorted key set from an expression over TRoot, optionally forcing version one.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings;

public interface IKeyBuilder<TRoot> where TRoot : IRoot, new()
{
    SortedSet<Key> BuildKeys<T>(Expression<Func<TRoot, T>> callChain, bool forceVersionOne = false);
}
