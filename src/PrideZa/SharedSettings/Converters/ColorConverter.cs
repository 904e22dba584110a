using System;
using System.Windows.Media;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings.Converters;

/// <summary>
/// Stores a colour setting as its "#AARRGGBB" text.
/// </summary>
public class ColorConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(Color);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		return (Color)System.Windows.Media.ColorConverter.ConvertFromString(serializer.Deserialize<string>(reader));
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteValue(((Color)value).ToString());
	}
}
