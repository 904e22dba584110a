namespace PrideZa.BimApiLink
{
	using System;
	using System.Collections.Generic;
	using LanguageExt;

	/// <summary>
	/// Look-ups over the identifier lists of the link that give an option rather than a default.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>The first item that matches, or none.</summary>
		public static Option<T> Find<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			foreach (T item in items)
			{
				if (predicate(item))
				{
					return item;
				}
			}

			return Option<T>.None;
		}
	}
}
