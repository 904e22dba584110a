using System.Collections.Generic;

namespace PrideZa.SharedSettings.Extensions;

public static class EnumerableExtensions
{
	public static SortedDictionary<TKey, TValue> ToSortedDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> items)
	{
		var dictionary = new SortedDictionary<TKey, TValue>();
		foreach (var item in items)
		{
			dictionary[item.Key] = item.Value;
		}

		return dictionary;
	}
}
