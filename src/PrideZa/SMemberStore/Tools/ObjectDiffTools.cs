using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CI.DataModel;

namespace PrideZa.SMemberStore.Tools
{
	/// <summary>Compares two states of one item for the change log.</summary>
	public static class ObjectDiffTools
	{
		/// <summary>
		/// The change from oldItem to newItem: the new item, with the names of the public
		/// properties whose values differ (every property when one of the two is missing).
		/// </summary>
		public static ObjectDiff GetDifferences<T>(T oldItem, T newItem)
		{
			object current = (object)newItem ?? oldItem;
			int id = current is IModelItem modelItem ? modelItem.Id : 0;
			if (current == null)
			{
				return new ObjectDiff(id, null, string.Empty);
			}
			IEnumerable<PropertyInfo> properties = current.GetType()
				.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
			List<string> changed = new List<string>();
			foreach (PropertyInfo property in properties)
			{
				if (oldItem == null || newItem == null || !property.DeclaringType.IsInstanceOfType(oldItem))
				{
					changed.Add(property.Name);
					continue;
				}
				if (!Equals(property.GetValue(oldItem), property.GetValue(newItem)))
				{
					changed.Add(property.Name);
				}
			}
			return new ObjectDiff(id, newItem, string.Join(", ", changed));
		}
	}
}
