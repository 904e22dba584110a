/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class PaneCollection
    {
        internal static readonly PaneCollection userDataID;
    }
}
