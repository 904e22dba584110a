using System.Collections.Generic;
using System.Linq;

namespace CI.DataModel
{
	/// <summary>
	/// Base of model elements that carry attributes: extra data attached to them, found by type.
	/// </summary>
	public class ElementWithAttributes : ElementBase, IMemberAttributes
	{
		private readonly List<object> attributes = new List<object>();

		public void AddAttribute(object attribute)
		{
			attributes.Add(attribute);
		}

		/// <summary>The attached attribute of type T, or null.</summary>
		public T GetAttribute<T>() where T : class
		{
			return attributes.OfType<T>().FirstOrDefault();
		}

		public bool HasAttribute<T>() where T : class
		{
			return attributes.OfType<T>().Any();
		}
	}
}
