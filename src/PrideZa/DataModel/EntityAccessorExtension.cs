/*
 * Adds a strict lookup to IEntityAccessor: it returns the entity of type T with the given Id, or
 * throws KeyNotFoundException naming the type and the Id.
 */
using System.Collections.Generic;
using System;

namespace PrideZa.DataModel;

internal static class EntityAccessorExtension
{
    public static T GetByIdOrThrow<T>(this IEntityAccessor accessor, Guid id) where T : Entity
    {
        var entity = accessor.GetById<T>(id);
        if (entity is null)
        {
            throw new KeyNotFoundException($"Entity of type {typeof(T).Name} with id {id} not found.");
        }
        return entity;
    }
}
