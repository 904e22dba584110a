using System.Collections.Generic;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings;

public interface IValuesToObjectTreeConverter
{
	/// <summary>
	/// A new root with the objects on the path of every key created and each non-null value set on
	/// the property its key ends at.
	/// </summary>
	TRoot Convert<TRoot>(SortedDictionary<Key, object> values) where TRoot : new();
}
