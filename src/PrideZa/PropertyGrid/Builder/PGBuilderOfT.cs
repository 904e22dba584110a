using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// Collects the groups and the properties of the property grid of an object of type T.
	/// </summary>
	public class PGBuilder<T> : PGBuilder
	{
		private readonly List<PropertyBuilder<T>> properties = new List<PropertyBuilder<T>>();

		public IReadOnlyList<PropertyBuilder<T>> Properties => this.properties;

		/// <summary>Adds a property read by the expression; a member expression also gives its setter.</summary>
		public PropertyBuilder<T, TProperty> AddProperty<TProperty>(Expression<Func<T, TProperty>> property)
		{
			var builder = new PropertyBuilder<T, TProperty>(property);
			this.properties.Add(builder);
			return builder;
		}

		/// <summary>Adds a property read by the function and known by the key; a setter is given with WithSetter.</summary>
		public PropertyBuilder<T, TProperty> AddProperty<TProperty>(string key, Func<T, TProperty> getter)
		{
			var builder = new PropertyBuilder<T, TProperty>(key, getter);
			this.properties.Add(builder);
			return builder;
		}
	}
}
