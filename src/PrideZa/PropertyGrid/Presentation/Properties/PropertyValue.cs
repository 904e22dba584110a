using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Presentation.Properties
{
	/// <summary>The values a property of the grid has on the objects shown, one for each object.</summary>
	public class PropertyValue<T>
	{
		public PropertyValue(IEnumerable<T> values)
		{
			this.Values = values.ToList();
		}

		public IReadOnlyList<T> Values { get; }

		/// <summary>The value of the first object (default when none is shown).</summary>
		public T SingleValue => this.Values.Count > 0 ? this.Values[0] : default(T);

		/// <summary>Whether the objects differ in the value.</summary>
		public bool IsMixedValues => this.Values.Skip(1).Any(v => !EqualityComparer<T>.Default.Equals(v, this.Values[0]));

		/// <summary>The values mapped one by one (with the index of the object).</summary>
		public PropertyValue<TResult> Select<TResult>(Func<T, int, TResult> selector)
		{
			return new PropertyValue<TResult>(this.Values.Select(selector));
		}
	}
}
