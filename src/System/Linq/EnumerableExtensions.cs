// Newer frameworks have Enumerable.TryGetNonEnumeratedCount; net48 has not, and the parts use it.
using System.Collections;
using System.Collections.Generic;

namespace System.Linq
{
	public static class EnumerableExtensions
	{
		/// <summary>Gives the count when the source knows it without being enumerated.</summary>
		public static bool TryGetNonEnumeratedCount<TSource>(this IEnumerable<TSource> source, out int count)
		{
			if (source == null)
				throw new ArgumentNullException(nameof(source));
			switch (source)
			{
				case ICollection<TSource> collection:
					count = collection.Count;
					return true;
				case IReadOnlyCollection<TSource> readOnly:
					count = readOnly.Count;
					return true;
				case ICollection plain:
					count = plain.Count;
					return true;
			}
			count = 0;
			return false;
		}
	}
}
