/*
 * Per-type layout data for Entity: whether the type is owned, a map from property name to slot
 * index, the property descriptions, and how many reference, list and dictionary slots each
 * instance needs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace PrideZa.DataModel.Helpers;
internal class DataModelEntityDescription(
    bool isOwned,
    Dictionary<string, int> propertyIndex,
    DataModelPropertyDescription[] properties,
    int entityCount,
    int entityListCount,
    int entityDictionaryCount)
{
    public bool IsOwned { get; } = isOwned;
    public Dictionary<string, int> PropertyIndex { get; } = propertyIndex;
    public DataModelPropertyDescription[] Properties { get; } = properties;
    public int EntityCount { get; } = entityCount;
    public int EntityListCount { get; } = entityListCount;
    public int EntityDictionaryCount { get; } = entityDictionaryCount;
}
