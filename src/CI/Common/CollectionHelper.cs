using System.Collections.Generic;
using System.Linq;

namespace CI.Common
{
	/// <summary>Checks on collections (a string counts as a collection of characters).</summary>
	public static class CollectionHelper
	{
		/// <summary>True when <paramref name="collection"/> is null or holds no item.</summary>
		public static bool IsNullOrEmpty<T>(IEnumerable<T> collection)
		{
			return collection == null || !collection.Any();
		}
	}
}
