using System.Collections;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Sections
{
	/// <summary>
	/// One item handed on as a sequence of that single item (as the explanation collector takes tables).
	/// </summary>
	public class NamedToolbarItem<T> : IEnumerable<T>
	{
		private readonly T item;

		public NamedToolbarItem(T item)
		{
			this.item = item;
		}

		public IEnumerator<T> GetEnumerator()
		{
			yield return item;
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
