/*
 * IEntityAccessor over a Storage's Data dictionary. Lookups return null for a missing Id or, in
 * GetById<T>, a wrong type. GetSnapshot wraps a new Storage built from this one.
 */
using System;
namespace PrideZa.DataModel;

internal class StorageAccessor(Storage storage) : IEntityAccessor
{
    public T? GetById<T>(Guid id) where T : Entity
    {
        return GetById(id) as T;
    }

    public Entity? GetById(Guid id)
    {
        if (storage.Data.TryGetValue(id, out var entity))
        {
            return entity;
        }

        return null;
    }

    public IEntityAccessor? GetSnapshot()
    {
        return new StorageAccessor(new Storage(storage));
    }
}
