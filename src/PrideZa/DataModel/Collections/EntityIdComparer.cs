/*
 * Compares entities by Id, treating two nulls as equal and a null against a non-null as unequal,
 * and hashes by Id alone.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace PrideZa.DataModel.Collections;

internal class EntityIdComparer : IEqualityComparer<Entity>
{
    public static readonly EntityIdComparer Instance = new();

    public bool Equals(Entity? x, Entity? y)
    {
        if (x is not null)
        {
            if (y is null)
                return false;

            // The reference check is a shortcut; distinct objects with the same Id are still
            // equal.
            return ReferenceEquals(x, y) || x.Id == y.Id;
        }
        else
            return y is null;
    }

    public int GetHashCode([DisallowNull] Entity obj)
    {
        return obj.Id.GetHashCode();
    }
}
