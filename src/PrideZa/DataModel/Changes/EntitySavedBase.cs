/*
 * Stages the save of an entity graph into a shared entity dictionary and a reverse index that maps
 * each referenced id to the ids of entities referring to it. EntitySaved and EntitiesSaved create
 * one SaveData over both dictionaries, call AddOrUpdate for each root entity, then call
 * ApplyChanges and return updated ids followed by new ids. AddOrUpdate walks single references and
 * entity collections recursively, sorting dirty entities into new or updated lists and editing the
 * reverse index as it goes. The entity dictionary itself is written only by ApplyChanges, so the
 * calls must come in that order, and as a ref struct SaveData lives only for one Apply call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Helpers;

namespace PrideZa.DataModel.Changes
{
    /// <summary>
    /// Base class for entity saved changes.
    /// </summary>
    public abstract class EntitySavedBase : IChange
    {
        /// <inheritdoc />
        public abstract IEnumerable<Guid> Apply(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex);

        /// <summary>
        /// A helper struct to manage save operations.
        /// </summary>
        protected readonly ref struct SaveData
        {
            private readonly Dictionary<Guid, Entity> _data;
            /// <summary>
            /// Lists are edited in place during AddOrUpdate, before ApplyChanges runs, so index
            /// changes happen even if the entity dictionary is never written.
            /// </summary>
            private readonly Dictionary<Guid, List<Guid>> _reverseIndex;
            /// <summary>
            /// Holds new entities in the order their staging finished: a new child lands before its
            /// new parent, because SaveNew recurses into children before the parent is queued.
            /// </summary>
            private readonly List<Entity> _newEntities;
            private readonly List<Entity> _updatedEntities;
            /// <summary>
            /// Maps an id to the instance last visited in this save and is never cleared, so it
            /// lasts as long as this SaveData.
            /// </summary>
            private readonly Dictionary<Guid, Entity> _staged;

            /// <summary>
            /// Initializes a new instance of the <see cref="SaveData"/> struct.
            /// </summary>
            /// <param name="data">The data dictionary.</param>
            /// <param name="reverseIndex">The reverse index dictionary.</param>
            public SaveData(Dictionary<Guid, Entity> data, Dictionary<Guid, List<Guid>> reverseIndex)
            {
                _data = data;
                _reverseIndex = reverseIndex;
                _newEntities = new List<Entity>();
                _updatedEntities = new List<Entity>();
                _staged = new Dictionary<Guid, Entity>();
            }

            /// <summary>
            /// Gets the GUIDs of new entities.
            /// </summary>
            public IEnumerable<Guid> NewGuids => _newEntities.Select(e => e.Id);

            /// <summary>
            /// Gets the GUIDs of updated entities.
            /// </summary>
            public IEnumerable<Guid> UpdatedGuids => _updatedEntities.Select(e => e.Id);

            /// <summary>
            /// Adds or updates an entity.
            /// </summary>
            /// <param name="entity">The entity to add or update.</param>
            /// <exception cref="ArgumentException">Thrown when entity Id is empty or entity type mismatch.</exception>
            public void AddOrUpdate(Entity entity)
            {
                // A null entity or one not marked dirty is skipped entirely, and so are its
                // children, so nothing below it is indexed or stored through this call.
                if (entity?.IsDirty != true)
                {
                    return;
                }

                if (entity.Id == Guid.Empty)
                {
                    throw new ArgumentException("Entity must have a valid Id");
                }

                // An instance already met in this save is not staged again, so mutual references
                // end and a child shared by two parents is staged and indexed once.
                if (_staged.TryGetValue(entity.Id, out var staged) && ReferenceEquals(staged, entity))
                {
                    return;
                }

                // The entry is written before any recursion, so a reference that leads back to
                // this same instance returns early at the check above.
                _staged[entity.Id] = entity;

                var clientType = entity.GetType();

                // New entity case
                if (!_data.TryGetValue(entity.Id, out var existingEntity))
                {
                    // Indexes and recurses into the children first; the entity dictionary still
                    // does not change here.
                    SaveNew(entity, clientType);

                    _newEntities.Add(entity.Attach(null));
                }
                else // Existing entity case
                {
                    if (existingEntity.GetType() != clientType)
                    {
                        throw new ArgumentException("Entity type mismatch");
                    }

                    // When the caller edited the stored instance itself, there is no separate old
                    // state to diff against, so it is staged but neither indexed nor reported as
                    // updated.
                    if (ReferenceEquals(existingEntity, entity))
                    {
                        return;
                    }


                    // A false result means no scalar value, reference or collection differed, and
                    // the entity is left out of the updated ids.
                    if (!SaveExisting(entity, existingEntity, clientType))
                    {
                        return;
                    }

                    _updatedEntities.Add(entity.Attach(null));

                }
                
            }

            private bool SaveExisting(Entity entity, Entity existingEntity, Type type)
            {
                var changed = false;

                var description = DataModelPropertyDescriptionCache.GetEntityDescription(type);

                var oldRefIds = new HashSet<Guid>();
                var newRefIds = new HashSet<Guid>();

                foreach (var property in description.Properties)
                {
                    switch (property.PropertyType)
                    {
                        //special handling of other property type
                        case EntityPropertyType.Other:
                            // After the first difference the remaining scalar properties are not
                            // read, because a single difference already decides the result.
                            if (!changed)
                            {
                                var oldValue = property.GetValue(existingEntity);
                                var newValue = property.GetValue(entity);

                                if (!AreEqual(oldValue, newValue))
                                {
                                    changed = true;
                                }
                            }
                            break;
                        case EntityPropertyType.Entity:
                            var oldEntityCrate = existingEntity.GetCrate(property.PropertyIndex);
                            var newEntityCrate = entity.GetCrate(property.PropertyIndex);
                            // Any set reference counts as a change even when it names the same id
                            // as before; the referenced entity is then saved recursively and is
                            // skipped there if it is not dirty.
                            if (newEntityCrate.Id != Guid.Empty)
                            {
                                changed = true;
                                newRefIds.Add(newEntityCrate.Id);

                                AddOrUpdate(newEntityCrate.Entity);
                            }


                            // The old reference is always queued, so an unchanged id sits in both
                            // sets and keeps one index entry. Guid.Empty means there was no reference.
                            if (oldEntityCrate.Id != Guid.Empty)
                            {
                                changed = true;
                                if (oldEntityCrate.Id != Guid.Empty)
                                {
                                    oldRefIds.Add(oldEntityCrate.Id);
                                }
                            }

                            break;
                        case EntityPropertyType.EntityList:
                        case EntityPropertyType.EntityDictionary:
                            var oldCollection = property.GetValue(existingEntity);
                            var newCollection = property.GetValue(entity);
                            // Collections are compared only by instance: when both sides hold the
                            // same collection object, its items are not read, nothing is saved
                            // through it and no reference ids are recorded.
                            if (!ReferenceEquals(oldCollection, newCollection))
                            {
                                changed = true;
                                //we need to check content
                                if (oldCollection is IEntityCollectionInternal oldCollInternal)
                                {
                                    foreach (var item in oldCollInternal.GetLocalEntities())
                                    {
                                        oldRefIds.Add(item.Id);
                                        // Items of the old collection are saved as well, so an
                                        // item that was dropped from the collection is still
                                        // stored if it is dirty.
                                        AddOrUpdate(item);
                                    }
                                }

                                if (newCollection is IEntityCollectionInternal newCollInternal)
                                {
                                    foreach (var item in newCollInternal.GetLocalEntities())
                                    {
                                        newRefIds.Add(item.Id);
                                        AddOrUpdate(item);
                                    }
                                }
                            }

                            break;
                    }
                }

                // The old and new reference sets are diffed only when something changed; otherwise
                // the index is left exactly as it was.
                if (changed)
                {
                    UpdateReverseIndex(entity, oldRefIds, newRefIds);
                }

                return changed;
            }
            

            /// <summary>
            /// Applies the difference between the two sets to the index. For example, with old {A,
            /// B} and new {B, C}, the entity's id leaves A's list, is added to C's list, and B's
            /// list stays untouched.
            /// </summary>
            private void UpdateReverseIndex(Entity entity, HashSet<Guid> oldRefs, HashSet<Guid> newRefs)
            {
                // Remove O_prev
                foreach (var refId in oldRefs)
                {
                    if (!newRefs.Contains(refId))
                    {
                        // Every reference being dropped must already have a list, since the
                        // indexer throws KeyNotFoundException for a missing key; Remove takes out
                        // only the first occurrence of the id.
                        _reverseIndex[refId].Remove(entity.Id);
                    }
                }

                // Add O_new
                foreach (var refId in newRefs)
                {
                    if (!oldRefs.Contains(refId))
                    {
                        // A referenced id seen for the first time gets a new list, so callers can
                        // later read it with TryGetValue.
                        if (!_reverseIndex.TryGetValue(refId, out var refList))
                        {
                            refList = new List<Guid>();
                            _reverseIndex[refId] = refList;
                        }
                        refList.Add(entity.Id);
                    }
                }
            }

            private void SaveNew(Entity entity, Type clientType)
            {
                var description = DataModelPropertyDescriptionCache.GetEntityDescription(clientType);
                foreach (var property in description.Properties)
                {
                    switch (property.PropertyType)
                    {
                        case EntityPropertyType.Entity:
                            // A new entity reads the referenced entity from the property value
                            // rather than from its crate; a null value adds no index entry and
                            // triggers no recursion.
                            if (property.GetValue(entity) is Entity childEntity)
                            {
                                if (!_reverseIndex.TryGetValue(childEntity.Id, out var refList))
                                {
                                    refList = [];
                                    _reverseIndex[childEntity.Id] = refList;
                                }
                                // A child the entity refers to more than once lists it once, as
                                // SaveExisting does, so one later update can drop it.
                                if (!refList.Contains(entity.Id))
                                {
                                    refList.Add(entity.Id);
                                }

                                // The index entry is written before recursing, so the child's list
                                // names this parent even when the child is clean and AddOrUpdate
                                // skips it.
                                AddOrUpdate(childEntity);
                            }
                            break;
                        case EntityPropertyType.EntityList:
                        case EntityPropertyType.EntityDictionary:
                            // A null collection is skipped; otherwise every local entity in it is
                            // indexed against this parent and then saved in turn.
                            if (property.GetEntityCollection(entity) is { } collection)
                            {
                                foreach (var child in collection.GetLocalEntities())
                                {
                                    if (!_reverseIndex.TryGetValue(child.Id, out var refList))
                                    {
                                        refList = [];
                                        _reverseIndex[child.Id] = refList;
                                    }
                                    if (!refList.Contains(entity.Id))
                                    {
                                        refList.Add(entity.Id);
                                    }

                                    AddOrUpdate(child);
                                }
                            }
                            break;
                    }
                }
            }

            /// <summary>
            /// Applies the changes to the data dictionary.
            /// </summary>
            public void ApplyChanges()
            {
                // This is the only place the entity dictionary changes. If an exception stopped
                // AddOrUpdate earlier, this method is never reached and the dictionary keeps its
                // prior contents.
                if (_newEntities.Count != 0)
                {
                    _data.EnsureCapacity(_newEntities.Count);
                    foreach (var entity in _newEntities)
                    {
                        // Assignment through the indexer means that when the same id was queued
                        // twice with different instances, the one queued last ends up stored.
                        _data[entity.Id] = entity;
                    }
                }

                if (_updatedEntities.Count != 0)
                {
                    _data.EnsureCapacity(_updatedEntities.Count);
                    foreach (var entity in _updatedEntities)
                    {
                        _data[entity.Id] = entity;
                    }
                }
            }

            /// <summary>
            /// Compares two values with nulls allowed: two nulls are equal, and when only one side
            /// is null, Equals is called on the non-null value with null as its argument.
            /// </summary>
            private static bool AreEqual(object obj1, object obj2)
            {
                if (obj1 != null)
                {
                    return obj1.Equals(obj2);
                }

                if (obj2 != null)
                {
                    return obj2.Equals(obj1);
                }
                return true;
            }
        }
    }
}
