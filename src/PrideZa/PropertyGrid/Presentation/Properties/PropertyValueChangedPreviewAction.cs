using PrideZa.PropertyGrid.DataAccess;
using PrideZa.PropertyGrid.Utils;

namespace PrideZa.PropertyGrid.Presentation.Properties
{
/// <summary>
/// Represents an action to preview a change in a property value.
/// </summary>
/// <typeparam name="T">
/// Represents the type of value to be set.
/// </typeparam>
public class PropertyValueChangedPreviewAction<T>
	{
		/// <summary>
		/// Gets the value to be set.
		/// </summary>
		public T Value { get; }

		/// <summary>
		/// The result of the validation.
		/// </summary>
		public ValidationResult Validation { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyValueChangedPreviewAction{T}" /> class.
		/// </summary>
		/// <param name="value">The value to be set.</param>
		/// <param name="validation">The result of the validation.</param>
		public PropertyValueChangedPreviewAction(T value, ValidationResult validation)
		{
			// A null validation is rejected, but a null value is accepted, so a cleared property
			// can still be previewed.
			Ensure.NotNull(validation, "validation");

			// Both properties are get-only, so a preview never changes once built.
			Value      = value;
			Validation = validation;
		}
	}
}
