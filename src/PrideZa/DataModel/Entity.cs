/*
 * Base record for model objects. Each entity has an Id and keeps its links to other entities in
 * slots sized by a cached per-type description: crates for single references, and arrays for
 * entity lists and dictionaries. Derived properties call the Get/Set helpers, and CallerMemberName
 * supplies the property name, which PropertyIndex maps to a slot. Attach makes a copy bound to an
 * IEntityAccessor that keeps only the referenced Ids, so targets load lazily from that accessor.
 * Equality looks at the Id, the references and the lists, while hashing uses only the Id.
 */
using System.Runtime.CompilerServices;
using System.Text;
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Helpers;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel;

public abstract record Entity : IEquatable<Entity>
{
    /// <summary>
    /// Every slot array is indexed by the same PropertyIndex lookup, so a list property's index
    /// must be below EntityListCount, and likewise for the crate and dictionary arrays.
    /// </summary>
    private readonly IEntityListInternal?[] _entityLists;
    private readonly IEntityDictionaryInternal?[] _entityDictionaries;
    private readonly EntityCrate[] _entityCrates;
    private readonly DataModelEntityDescription _entityDescription;

    public Guid Id { get; init; }
    internal bool IsDirty { get; init; }
    protected IEntityAccessor? EntityAcessor { get; init; }

    /// <summary>
    /// A new entity gets a fresh Id and is marked dirty, and its arrays are sized from the
    /// description of its runtime type. List and dictionary slots start null, so GetRefList and
    /// GetRefDictionary throw until a setter fills them.
    /// </summary>
    protected Entity()
    {
        Id = Guid.NewGuid();
        IsDirty = true;
        _entityDescription = DataModelPropertyDescriptionCache.GetEntityDescription(GetType());
        EntityAcessor = null;
        var entityCount = _entityDescription.EntityCount;
        _entityCrates = entityCount == 0 ? [] : new EntityCrate[entityCount];
        var entityListCount = _entityDescription.EntityListCount;
        _entityLists = entityListCount == 0 ? [] : new IEntityListInternal[entityListCount];
        var entityDictionaryCount = _entityDescription.EntityDictionaryCount;
        _entityDictionaries = entityDictionaryCount == 0 ? [] : new IEntityDictionaryInternal[entityDictionaryCount];
    }

    /// <summary>
    /// Chains to the parameterless constructor for the array setup, then replaces the generated Id.
    /// </summary>
    protected Entity(Guid id) : this()
    {
        Id = id;
        IsDirty = true;
    }

    /// <summary>
    /// Copy constructor that with-expressions call. Crates are copied by value because EntityCrate
    /// is a struct, so the copy keeps any target already cached. When the source has an accessor,
    /// the copy gets that accessor's snapshot, and its lists and dictionaries are re-attached to
    /// the snapshot instead of being shared.
    /// </summary>
    protected Entity(Entity other)
    {
        Id = other.Id;
        IsDirty = true;
        _entityDescription = other._entityDescription;
        EntityAcessor = other.EntityAcessor?.GetSnapshot();

        if (_entityDescription.EntityCount == 0)
        {
            _entityCrates = [];
        }
        else
        {
            _entityCrates = new EntityCrate[_entityDescription.EntityCount];
            Array.Copy(other._entityCrates, _entityCrates, _entityCrates.Length);
        }
        
        if (_entityDescription.EntityListCount == 0)
        {
            _entityLists = [];
        }
        else
        {
            _entityLists = new IEntityListInternal[_entityDescription.EntityListCount];
            if (EntityAcessor is null)
            {
                // With no accessor the list objects themselves are shared between the source and
                // the copy.
                Array.Copy(other._entityLists, _entityLists, _entityLists.Length);
            }
            else
            {
                CopyLists(_entityLists, other._entityLists, EntityAcessor);
            }
        }

        if (_entityDescription.EntityDictionaryCount == 0)
        {
            _entityDictionaries = [];
        }
        else
        {
            _entityDictionaries = new IEntityDictionaryInternal[_entityDescription.EntityDictionaryCount];
            if (EntityAcessor is null)
            {
                Array.Copy(other._entityDictionaries, _entityDictionaries, _entityDictionaries.Length);
            }
            else
            {
                CopyLists(_entityDictionaries, other._entityDictionaries, EntityAcessor);
            }
        }
    }
    
    /// <summary>
    /// Resolves the reference through the crate stored in the array itself, so a target loaded from
    /// EntityAcessor stays cached in this entity. An unknown property name throws
    /// ArgumentException. A reference that resolves to null, including one set with SetRef(null),
    /// throws InvalidOperationException naming the stored Id.
    /// </summary>
    protected T GetRef<T>([CallerMemberName] string propertyName = "") where T : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            var value = _entityCrates[propertyIndex].Fetch<T>(EntityAcessor);
            if (value is null)
            {
                throw new InvalidOperationException($"Referenced entity '{propertyName}' with id '{_entityCrates[propertyIndex].Id}' not found.");
            }
            
            return value;
        }
                
        throw new ArgumentException("Property not found in entity description");
    }

    /// <summary>
    /// Same lookup as GetRef, but a missing or cleared target comes back as null instead of
    /// throwing.
    /// </summary>
    protected T? GetRefNullable<T>([CallerMemberName] string propertyName = "") where T : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            return _entityCrates[propertyIndex].Fetch<T>(EntityAcessor);
        }
                
        throw new ArgumentException("Property not found in entity description");
    }

    /// <summary>
    /// Stores both the Id and the instance, so later reads need no accessor. A null value is stored
    /// as Guid.Empty with a null instance, which GetRefNullable returns as null and
    /// GetReferencedIds skips.
    /// </summary>
    protected void SetRef<T>(T value, [CallerMemberName] string propertyName = "") where T : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            if (value == null)
            {
                _entityCrates[propertyIndex] = new(Guid.Empty, null);
            }
            else
            {
                _entityCrates[propertyIndex] = new(value.Id, value);
            }
        }
        else
        {
            throw new ArgumentException("Property not found in entity description");
        }
    }
    
    /// <summary>
    /// Returns the list in this property's slot, re-typed with Cast&lt;T&gt;. A slot that was never
    /// set also ends in ArgumentException.
    /// </summary>
    protected EntityList<T> GetRefList<T>([CallerMemberName] string propertyName = "") where T : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            var list = _entityLists[propertyIndex];
            if (list is not null)
            {
                return list.Cast<T>();
            }
        }

        throw new ArgumentException("Property not found in entity description");
    }

    /// <summary>
    /// An unknown property name is ignored here and nothing is stored, unlike SetRef, which throws.
    /// </summary>
    protected void SetRefList<T>(EntityList<T> value, [CallerMemberName] string propertyName = "") where T : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            _entityLists[propertyIndex] = value;
        }
    }
    
    /// <summary>
    /// Works like GetRefList for dictionary slots: a name that is not in the map, or a slot that
    /// was never set, throws ArgumentException.
    /// </summary>
    protected EntityDictionary<TKey, TValue> GetRefDictionary<TKey, TValue>([CallerMemberName] string propertyName = "")
        where TValue : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            var dictionary = _entityDictionaries[propertyIndex];
            if (dictionary is not null)
            {
                return dictionary.Cast<TKey, TValue>();
            }
        }

        throw new ArgumentException("Property not found in entity description");
    }

    protected void SetRefDictionary<TKey, TValue>(EntityDictionary<TKey, TValue> value, [CallerMemberName] string propertyName = "")
        where TValue : Entity
    {
        if (_entityDescription.PropertyIndex.TryGetValue(propertyName, out var propertyIndex))
        {
            _entityDictionaries[propertyIndex] = value;
        }
    }

    /// <summary>
    /// Builds the read copy that Repository hands out. The with-expression runs the copy
    /// constructor, then its initializer swaps in entityAccessor and clears IsDirty. Each crate is
    /// then rebuilt from its Id alone, so references load lazily from entityAccessor, and lists and
    /// dictionaries are attached to it. Only the copy's own arrays are written.
    /// </summary>
    internal Entity Attach(IEntityAccessor entityAccessor)
    {
        var result = this with { EntityAcessor = entityAccessor, IsDirty = false };
        // only Id attached
        for (var i = 0; i < _entityCrates.Length; i++)
        {
            result._entityCrates[i] = new(_entityCrates[i].Id);
        }

        CopyLists(result._entityLists, _entityLists, entityAccessor);
        CopyLists(result._entityDictionaries, _entityDictionaries, entityAccessor);
        return result;
    }

    public virtual bool Equals(Entity? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        if (Id != other.Id)
        {
            return false;
        }
        
        for (var i = 0; i < _entityCrates.Length; i++)
        {
            // Record == calls this Equals, which checks Ids first. So crates with different Ids
            // count as equal only when both resolve to null through this entity's accessor.
            if (!_entityCrates[i].Equals(other._entityCrates[i], EntityAcessor))
            {
                return false;
            }
        }

        for (var i = 0; i < _entityLists.Length; i++)
        {
            var listA = _entityLists[i];
            var listB = other._entityLists[i];
            // A list slot that is null on one side and set on the other makes the entities
            // unequal.
            if (listA is null && listB is not null)
            {
                return false;
            }
            if (listA is not null)
            {
                if (listB is null)
                {
                    return false;
                }
                if (!listA.Equals(listB))
                {
                    return false;
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Uses only the Id, which stays consistent with Equals because Equals requires equal Ids.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();
    
    /// <summary>
    /// Yields the Ids of the single-reference slots that are set; the contents of lists and
    /// dictionaries are not included.
    /// </summary>
    internal IEnumerable<Guid> GetReferencedIds()
    {
        for (var idx = 0; idx < _entityCrates.Length; idx++)
        {
            var id = _entityCrates[idx].Id;
            if (id != Guid.Empty)
            {
                yield return id;
            }
        }
    }

    /// <summary>
    /// Returns a copy of the struct, so calling Fetch on the result does not cache anything into
    /// this entity.
    /// </summary>
    internal EntityCrate GetCrate(int propertyIndex) => _entityCrates[propertyIndex];

    /// <summary>
    /// Fills the target slot by slot with each source collection attached to entityAccessor; null
    /// slots stay null, and the target must be at least as long as the source.
    /// </summary>
    private static void CopyLists(IEntityListInternal?[] target, IEntityListInternal?[] source,
        IEntityAccessor entityAccessor)
    {
        var count = source.Length;
        for (var i = 0; i < count; i++)
        {
            target[i] = source[i]?.Attach(entityAccessor);
        }
    }

    private static void CopyLists(IEntityDictionaryInternal?[] target, IEntityDictionaryInternal?[] source,
        IEntityAccessor entityAccessor)
    {
        var count = source.Length;
        for (var i = 0; i < count; i++)
        {
            target[i] = source[i]?.Attach(entityAccessor);
        }
    }

    /// <summary>
    /// Prints the fixed name followed by the output of PrintMembers, for example Entity { Id =
    /// &lt;guid&gt; }.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("Entity");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack when members
        // nest deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("Id = ");
        builder.Append(Id.ToString());
        return true;
    }
}
