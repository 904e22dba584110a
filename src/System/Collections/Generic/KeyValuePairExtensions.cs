// Newer frameworks let a KeyValuePair deconstruct into its key and value
// (foreach ((var key, var value) in dictionary)); net48 has no Deconstruct, and the parts use it.
namespace System.Collections.Generic
{
	public static class KeyValuePairExtensions
	{
		public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
		{
			key = pair.Key;
			value = pair.Value;
		}
	}
}
