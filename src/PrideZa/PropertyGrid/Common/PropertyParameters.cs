using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// The parameters of a property of the grid (unit, converters, digits ...), by key.
	/// </summary>
	public class PropertyParameters
	{
		private readonly Dictionary<object, object> values = new Dictionary<object, object>();

		public void Set<T>(ParameterKey<T> key, T value)
		{
			this.values[key] = value;
		}

		public bool TryGet<T>(ParameterKey<T> key, out T value)
		{
			if (this.values.TryGetValue(key, out object stored) && stored is T typed)
			{
				value = typed;
				return true;
			}

			value = default;
			return false;
		}

		/// <summary>The value of the parameter, or defaultValue when it is not set.</summary>
		public T Get<T>(ParameterKey<T> key, T defaultValue)
		{
			return this.TryGet(key, out T value) ? value : defaultValue;
		}
	}
}
