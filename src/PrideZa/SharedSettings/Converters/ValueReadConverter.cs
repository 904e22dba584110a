/*
 * Reads a JSON object shaped as {"type": name, "value": payload} back into a value of the named
 * runtime type. Four primitive type names are deserialized directly. Any other name is matched by
 * full name against every type that could be loaded when the converter was built, and the payload
 * is passed to the one provider converter that can read that type. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrideZa.SharedSettings.Converters;

public class ValueReadConverter : JsonConverter
{
    private readonly List<Type> allLoadedTypes;
    private readonly IConvertersProvider convertersProvider;

    public ValueReadConverter(IConvertersProvider convertersProvider)
    {
        this.convertersProvider = convertersProvider;

        // Built once, so types from assemblies loaded after construction can't be resolved by
        // ReadJson.
        allLoadedTypes =
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes).ToList();
    }

    // An assembly whose types don't all load hands back the ones that do.
    private static IEnumerable<Type> LoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types.Where(type => type != null);
        }
    }

    public override bool CanConvert(Type objectType)
    {
        // Applies only where the declared type is object, so the type name in the JSON decides the
        // result.
        return objectType == typeof(object);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var valueToken = JObject.Load(reader);
        var type = valueToken["type"].Value<string>();
        var valueTokenValue = valueToken["value"];

        switch (type)
        {
            case "System.Boolean":
                return serializer.Deserialize<bool>(valueTokenValue.CreateReader());

            case "System.String":
                return serializer.Deserialize<string>(valueTokenValue.CreateReader());

            case "System.Int32":
                return serializer.Deserialize<int>(valueTokenValue.CreateReader());

            case "System.Double":
                return serializer.Deserialize<double>(valueTokenValue.CreateReader());
        }

        // Single throws when no loaded type, or more than one, has this full name.
        var typeToReturn = allLoadedTypes.Single(t => t.FullName == type);

        // This also throws unless exactly one readable converter accepts the type.
        return convertersProvider.Converters
            .Single(converter => converter.CanRead && converter.CanConvert(typeToReturn)).ReadJson(
                valueTokenValue.CreateReader(), typeToReturn, null, serializer);
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override bool CanWrite => false;
}
