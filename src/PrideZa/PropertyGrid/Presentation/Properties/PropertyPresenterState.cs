using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Presentation.Properties
{
	/// <summary>What a control of the grid shows of its property: the values, whether they may be changed and the property's parameters.</summary>
	public class PropertyPresenterState<T>
	{
		public PropertyPresenterState(PropertyValue<T> propertyValue, bool isReadOnly, PropertyParameters parameters)
		{
			this.PropertyValue = propertyValue;
			this.IsReadOnly = isReadOnly;
			this.Parameters = parameters ?? new PropertyParameters();
		}

		public PropertyValue<T> PropertyValue { get; }

		public bool IsReadOnly { get; }

		public PropertyParameters Parameters { get; }

		/// <summary>The same state showing other values.</summary>
		public PropertyPresenterState<TOther> WithPropertyValue<TOther>(PropertyValue<TOther> propertyValue)
		{
			return new PropertyPresenterState<TOther>(propertyValue, this.IsReadOnly, this.Parameters);
		}
	}
}
