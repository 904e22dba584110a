/*
 * Names four boolean operation kinds, numbered upward from zero.
 */
namespace WelmeVan.BooleanOperation
{
    public enum CM2BooleanOperationType
    {
        Union = 0,
        Union_Priority,
        Intersection,
        Diff
    }
} // namespace WelmeVan.BooleanOperation
