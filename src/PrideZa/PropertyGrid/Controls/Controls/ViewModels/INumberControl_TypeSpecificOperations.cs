namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
    using PrideZa.PropertyGrid.Common;
    using PrideZa.PropertyGrid.DataAccess;
    using SyneLin.Common;
    using LanguageExt;

    /// <summary>
    /// Converts between values of T and editor text. GetValue must accept the text that
    /// GetTextInternal produces with the same parameters and default unit.
    /// </summary>
    public interface INumberControl_TypeSpecificOperations<T>
    {
        /// <summary>
        /// Gets the text from value.Value can be in internal units. So conversion to presentation units may be needed.
        /// </summary>
        /// <param name="singleValue">The value.</param>
        string GetTextInternal(PropertyParameters parameters, T singleValue, TypeUnit defaultUnitType);

        /// <summary>
        /// Gets the validation result.
        /// </summary>
        /// <param name="textValue">The text value.</param>
        Either<T, ValidationResult> GetValue(PropertyParameters parameters, string textValue, TypeUnit defaultUnitType);
    }
}
