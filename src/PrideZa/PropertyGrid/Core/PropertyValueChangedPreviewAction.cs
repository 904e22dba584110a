/*
 * Carries a proposed value for a Property together with its ValidationResult, all set once in the
 * constructor and exposed through get-only properties.
 */
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core
{
   
internal class PropertyValueChangedPreviewAction
	{
		public Property Property { get; }
		public object Value { get; }
		public ValidationResult Validation { get; }

		public PropertyValueChangedPreviewAction(Property property, object value, ValidationResult validation)
		{
			this.Property = property;
			this.Value = value;
			this.Validation = validation;
		}
		
		}
}
