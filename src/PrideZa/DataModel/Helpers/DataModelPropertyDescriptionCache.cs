/*
 * Builds and caches, per entity type, a description of its public properties, with each entity,
 * entity-list or entity-dictionary property numbered separately. The lock guards the whole
 * lookup-and-create step, so each type is described once even under concurrent calls.
 */
using PrideZa.DataModel.Collections;
using System.Reflection;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Helpers;

internal static class DataModelPropertyDescriptionCache
{
    public static DataModelEntityDescription GetEntityDescription(Type type)
    {
        lock (_lock)
        {
            if (!_entities.TryGetValue(type, out var description))
            {
                description = CreateDescriptor(type);
                _entities.Add(type, description);
            }

            return description;
        }
    }

    /// <summary>
    /// Example: properties Parent (Entity), Children (entity list) and Owner (Entity) get indices
    /// 0, 0 and 1, with counts 2, 1 and 0. Indices follow the order GetProperties returns, which
    /// .NET does not guarantee.
    /// </summary>
    private static DataModelEntityDescription CreateDescriptor(Type type)
    {
        var properties = type.GetProperties();

        var propertyDescriptions = new List<DataModelPropertyDescription>();
        var propertyNames = new Dictionary<string, int>();
        int entityPropertyCounter = 0;
        int entityListPropertyCounter = 0;
        int entityDictionaryPropertyCounter = 0;

        foreach (var property in properties)
        {
            var propertyType = EntityPropertyType.Other;
            // Properties of other types all get index 0, so their index does not tell them apart.
            int propertyIndex = 0;

            // Entity is checked first, so a type that is both an Entity and a collection counts as
            // an Entity.
            if (property.PropertyType.IsAssignableTo(typeof(Entity)))
            {
                propertyType = EntityPropertyType.Entity;
                propertyIndex = entityPropertyCounter++;
            }
            else if (property.PropertyType.IsAssignableTo(typeof(IEntityListInternal)))
            {
                propertyType = EntityPropertyType.EntityList;
                propertyIndex = entityListPropertyCounter++;
            }
            else if (property.PropertyType.IsAssignableTo(typeof(IEntityDictionaryInternal)))
            {
                propertyType = EntityPropertyType.EntityDictionary;
                propertyIndex = entityDictionaryPropertyCounter++;
            }

            // Dictionary.Add throws if GetProperties yields two properties with the same name.
            propertyNames.Add(property.Name, propertyIndex);
            propertyDescriptions.Add(new DataModelPropertyDescription(property, propertyType, propertyIndex));
        }

        // The Owned flag comes only from OwnedAttribute on the type itself, found through
        // GetCustomAttribute.
        bool owned = type.GetCustomAttribute<OwnedAttribute>() != null;
        var propertyDescriptionsArray = propertyDescriptions.ToArray();

        return new DataModelEntityDescription(owned, propertyNames, propertyDescriptionsArray,
            entityPropertyCounter, entityListPropertyCounter, entityDictionaryPropertyCounter);
    }

    private static readonly object _lock = new();
    private static readonly Dictionary<Type, DataModelEntityDescription> _entities = [];
}
