/*
 * Declares a callback that receives a proposed value together with its validation result.
 */
namespace PrideZa.PropertyGrid.Controls.BuildingBlocks
{
    using PrideZa.PropertyGrid.DataAccess;

    public delegate void PreviewSetValue<T>(T newValue, ValidationResult validation);

}
