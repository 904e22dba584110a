/*
 * Ribbon control family in use; Telerik is the zero default value.
 */
namespace SyneLin.PlugIn.Framework;

public enum TypeRibbon
{
    Telerik,
    Fluent
}
