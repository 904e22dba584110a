// Newer frameworks let a Dictionary reserve room ahead of a bulk add (EnsureCapacity); net48 sets the
// capacity only in the constructor and grows the table as items come, so here it is a sizing hint
// that the table meets on its own. The parts call it before adding many entries.
namespace System.Collections.Generic
{
	public static class DictionaryExtensions
	{
		public static int EnsureCapacity<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, int capacity)
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException(nameof(capacity));
			return Math.Max(dictionary.Count, capacity);
		}
	}
}
