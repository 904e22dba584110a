using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrideZa.SharedSettings.Converters;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Stores the values as one JSON object: a property per key (its string form) holding the full
/// type name and the value, the form ValueReadConverter reads back. Null values are not stored.
/// </summary>
public class JsonSerializerService : ISerializerService
{
	private readonly IConvertersProvider convertersProvider;
	private ValueReadConverter valueReader;

	public JsonSerializerService(IConvertersProvider convertersProvider)
	{
		this.convertersProvider = convertersProvider;
	}

	public string Serialize(SortedDictionary<Key, object> values)
	{
		var serializer = CreateSerializer();
		var json = new JObject();
		foreach (var pair in values.Where(pair => pair.Value != null))
		{
			json[pair.Key.ToString()] = new JObject
			{
				["type"] = pair.Value.GetType().FullName,
				["value"] = JToken.FromObject(pair.Value, serializer)
			};
		}

		return json.ToString(Formatting.Indented);
	}

	public IEnumerable<T> Deserialize<T>(string text, Func<Key, object, T> selector)
	{
		return Read(text).Select(pair => selector(pair.Key, pair.Value));
	}

	public IEnumerable<T> Deserialize<T>(string text, SortedSet<Key> keys, Func<Key, object, T> selector)
	{
		var values = Read(text);
		return keys.Select(key => selector(key, values.TryGetValue(key, out var value) ? value : null));
	}

	private SortedDictionary<Key, object> Read(string text)
	{
		var values = new SortedDictionary<Key, object>();
		if (string.IsNullOrWhiteSpace(text))
		{
			return values;
		}

		var serializer = CreateSerializer();
		// Built once: the converter gathers the loaded types when it is created.
		valueReader ??= new ValueReadConverter(convertersProvider);
		foreach (var property in JObject.Parse(text).Properties())
		{
			values[(Key)property.Name] = valueReader.ReadJson(property.Value.CreateReader(), typeof(object), null, serializer);
		}

		return values;
	}

	private JsonSerializer CreateSerializer()
	{
		return JsonSerializer.Create(new JsonSerializerSettings { Converters = convertersProvider.Converters.ToList() });
	}
}
