using System;
using System.Collections.Generic;

namespace CI
{
	/// <summary>
	/// Comparisons of doubles within a precision, and small helpers on sequences.
	/// </summary>
	public static class Extension
	{
		/// <summary>The default precision of the comparisons.</summary>
		public const double EPS = 1e-10;

		public static bool IsZero(this double value, double tolerance = EPS)
		{
			return System.Math.Abs(value) <= tolerance;
		}

		public static bool IsEqual(this double a, double b, double tolerance = EPS)
		{
			return System.Math.Abs(a - b) <= tolerance;
		}

		/// <summary>a is less than b by more than the tolerance.</summary>
		public static bool IsLesser(this double a, double b, double tolerance = EPS)
		{
			return a < b - tolerance;
		}

		/// <summary>a is greater than b by more than the tolerance.</summary>
		public static bool IsGreater(this double a, double b, double tolerance = EPS)
		{
			return a > b + tolerance;
		}

		/// <summary>The smaller of a and b.</summary>
		public static double Min(this double a, double b)
		{
			return System.Math.Min(a, b);
		}

		/// <summary>The greater of a and b.</summary>
		public static double Max(this double a, double b)
		{
			return System.Math.Max(a, b);
		}

		public static bool IsLesserOrEqual(this double a, double b, double tolerance = EPS)
		{
			return a <= b + tolerance;
		}

		public static bool IsGreaterOrEqual(this double a, double b, double tolerance = EPS)
		{
			return a >= b - tolerance;
		}

		public static double Distance(this System.Windows.Point a, System.Windows.Point b)
		{
			return (b - a).Length;
		}

		/// <summary>Sorts the list in place by the key, keeping the order of equal keys.</summary>
		public static void BubbleSort<T, TKey>(this IList<T> list, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			for (int end = list.Count - 1; end > 0; end--)
			{
				bool swapped = false;
				for (int i = 0; i < end; i++)
				{
					if (key(list[i]).CompareTo(key(list[i + 1])) > 0)
					{
						T tmp = list[i];
						list[i] = list[i + 1];
						list[i + 1] = tmp;
						swapped = true;
					}
				}
				if (!swapped)
					break;
			}
		}

		/// <summary>Adds the entry unless the key is there already; true when added.</summary>
		public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			if (dictionary.ContainsKey(key))
				return false;
			dictionary.Add(key, value);
			return true;
		}

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (T item in items)
				collection.Add(item);
		}

		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
				action(item);
		}

		/// <summary>The index of the first item matching the predicate, -1 when none does.</summary>
		public static int FirstIndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			int index = 0;
			foreach (T item in items)
			{
				if (predicate(item))
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>The first item with the greatest key; default for an empty sequence.</summary>
		public static T MaxBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			T best = default(T);
			TKey bestKey = default(TKey);
			bool first = true;
			foreach (T item in items)
			{
				TKey k = key(item);
				if (first || k.CompareTo(bestKey) > 0)
				{
					best = item;
					bestKey = k;
					first = false;
				}
			}
			return best;
		}

		/// <summary>The first item with the greatest key; default for an empty sequence (the same as MaxBy).</summary>
		public static T MaxByOrDefault<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			return MaxBy(items, key);
		}

		/// <summary>The first item with the smallest key; default for an empty sequence.</summary>
		public static T MinBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			T best = default(T);
			TKey bestKey = default(TKey);
			bool first = true;
			foreach (T item in items)
			{
				TKey k = key(item);
				if (first || k.CompareTo(bestKey) < 0)
				{
					best = item;
					bestKey = k;
					first = false;
				}
			}
			return best;
		}

		/// <summary>The first item with the smallest key; default for an empty sequence (the same as MinBy).</summary>
		public static T MinByOrDefault<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) where TKey : IComparable<TKey>
		{
			return MinBy(items, key);
		}

		/// <summary>
		/// The first item with the smallest key, where a key less than <paramref name="tolerance"/> below the smallest so far
		/// counts as equal to it (the earlier item stays); default for an empty sequence.
		/// </summary>
		public static T MinByOrDefault<T>(this IEnumerable<T> items, Func<T, double> key, double tolerance)
		{
			T best = default(T);
			double bestKey = 0;
			bool first = true;
			foreach (T item in items)
			{
				double k = key(item);
				if (first || k < bestKey - tolerance)
				{
					best = item;
					bestKey = k;
					first = false;
				}
			}
			return best;
		}

		/// <summary>The first items with the smallest and with the greatest key; defaults for an empty sequence.</summary>
		public static void MinMaxByOrDefault<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key, out T min, out T max) where TKey : IComparable<TKey>
		{
			List<T> list = new List<T>(items);
			min = MinBy(list, key);
			max = MaxBy(list, key);
		}

		/// <summary>True when the sequence has more than <paramref name="count"/> items; reads no further than the item after that.</summary>
		public static bool HasMoreThanItems<T>(this IEnumerable<T> items, int count)
		{
			int seen = 0;
			foreach (T item in items)
			{
				if (++seen > count)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>The items, each kept only when no earlier kept item equals it.</summary>
		public static IEnumerable<T> Distinct<T>(this IEnumerable<T> items, Func<T, T, bool> equals)
		{
			var kept = new List<T>();
			foreach (T item in items)
			{
				if (!kept.Exists(k => equals(k, item)))
				{
					kept.Add(item);
					yield return item;
				}
			}
		}
	}
}
