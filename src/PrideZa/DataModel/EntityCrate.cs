/*
 * Single-reference slot used by Entity: it holds the target Id and possibly a cached instance. The
 * NoData sentinel means "not loaded yet", which differs from a loaded null. Fetch asks the
 * accessor once and caches the result, even null. Because this is a mutable struct, the cache only
 * persists when Fetch runs on the stored element and not on a copy.
 */
using System;
namespace PrideZa.DataModel;

/// <summary>Holds reference to other entity</summary>
internal struct EntityCrate(Guid id, Entity? local)
{
    private static readonly Entity NoData = new NoEntity();

    public readonly Guid Id => id;
    public Entity? Entity => ReferenceEquals(_local, NoData) ? null : _local; 

    // objects can be supplied by transaction or by data model
    private Entity? _local = local;
    
    public EntityCrate(Guid id) : this(id, NoData)
    {
    }

    public T Fetch<T>(IEntityAccessor? entityAccessor) where T : Entity
    {
        if (!ReferenceEquals(_local, NoData))
        {
            return (T)_local!;
        }

        if (entityAccessor is null)
        {
            // An unloaded crate with no accessor cannot be resolved.
            throw new InvalidOperationException();
        }
        
        var result = entityAccessor.GetById<T>(Id);
        _local = result;
        return result!;
    }

    public bool Equals(EntityCrate other, IEntityAccessor? entityAccessor)
    {
        // A matching Id counts as equal without loading either side.
        if (Id == other.Id)
        {
            return true;
        }

        return Fetch(entityAccessor) == other.Fetch(entityAccessor);
    }

    private Entity? Fetch(IEntityAccessor? entityAccessor)
    {
        if (!ReferenceEquals(_local, NoData))
        {
            return _local;
        }

        if (entityAccessor is null)
        {
            return null;
        }

        var entity = entityAccessor.GetById(Id);

        _local = entity;
        return entity;
    }

    internal record NoEntity() : Entity(Guid.Empty);
}
