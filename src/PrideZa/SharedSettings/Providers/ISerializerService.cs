using System;
using System.Collections.Generic;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Turns keyed setting values into text and back.
/// </summary>
public interface ISerializerService
{
	string Serialize(SortedDictionary<Key, object> values);

	/// <summary>
	/// Every value stored in the text, in key order.
	/// </summary>
	IEnumerable<T> Deserialize<T>(string text, Func<Key, object, T> selector);

	/// <summary>
	/// One result for each of the keys, in key order, with a null value for a key the text does not
	/// hold.
	/// </summary>
	IEnumerable<T> Deserialize<T>(string text, SortedSet<Key> keys, Func<Key, object, T> selector);
}
