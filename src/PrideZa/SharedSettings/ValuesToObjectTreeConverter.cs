using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings;

/// <summary>
/// Follows each key part by part from the root: a part naming a public property of the current type
/// is a step, any other part is a prefix put in by AddPrefix and is passed over. The last step is the
/// setting itself.
/// </summary>
public class ValuesToObjectTreeConverter : IValuesToObjectTreeConverter
{
	public TRoot Convert<TRoot>(SortedDictionary<Key, object> values) where TRoot : new()
	{
		var root = new TRoot();
		foreach (var keyValue in values)
		{
			var steps = new List<PropertyInfo>();
			var type = typeof(TRoot);
			foreach (var part in keyValue.Key.Parts)
			{
				var property = type.GetProperty(part, BindingFlags.Instance | BindingFlags.Public);
				if (property != null)
				{
					steps.Add(property);
					type = property.PropertyType;
				}
			}

			object target = root;
			for (int i = 0; i < steps.Count - 1 && target != null; i++)
			{
				var child = steps[i].GetValue(target);
				if (child == null && steps[i].CanWrite)
				{
					child = Activator.CreateInstance(steps[i].PropertyType);
					steps[i].SetValue(target, child);
				}

				target = child;
			}

			if (target != null && steps.Count > 0 && keyValue.Value != null && steps[steps.Count - 1].CanWrite)
			{
				var leaf = steps[steps.Count - 1];
				leaf.SetValue(target, ToPropertyType(keyValue.Value, leaf.PropertyType));
			}
		}

		return root;
	}

	private static object ToPropertyType(object value, Type type)
	{
		if (type.IsInstanceOfType(value))
		{
			return value;
		}

		var targetType = Nullable.GetUnderlyingType(type) ?? type;
		return targetType.IsEnum
			? Enum.ToObject(targetType, value)
			: System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
	}
}
