/*
 * Describes one property of an entity type by its category and its index within that category. It
 * also holds a compiled delegate that reads the property's value from any Entity as an object, so
 * no reflection runs on each read.
 */
using PrideZa.DataModel.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System;

namespace PrideZa.DataModel.Helpers;

internal readonly struct DataModelPropertyDescription
{
    public EntityPropertyType PropertyType { get; }

    public int PropertyIndex { get; }

    public DataModelPropertyDescription(PropertyInfo propertyInfo, EntityPropertyType propertyType, int propertyIndex)
    {
        PropertyType = propertyType;
        PropertyIndex = propertyIndex;

        _getValue = CreateGetter(propertyInfo);
    }

    /// <summary>
    /// Returns null both when the property holds null and when its value isn't an entity
    /// collection.
    /// </summary>
    public IEntityCollectionInternal? GetEntityCollection(Entity instance)
    {
        return GetValue(instance) as IEntityCollectionInternal;
    }

    public object? GetValue(Entity instance)
    {
        return _getValue.Invoke(instance);
    }

    /// <summary>
    /// Builds instance =&gt; (object)((DeclaringType)instance).Property, with value types boxed by
    /// TypeAs; it is compiled once, and a wrong instance type fails at the cast.
    /// </summary>
    private static Func<Entity, object?> CreateGetter(PropertyInfo property)
    {
        var parameter = Expression.Parameter(typeof(Entity));
        var returnValue = Expression.Property(Expression.Convert(parameter, property.DeclaringType!), property);

        return Expression.Lambda<Func<Entity, object?>>(Expression.TypeAs(returnValue, typeof(object)), parameter).Compile();
    }

    private readonly Func<Entity, object?> _getValue;
}
