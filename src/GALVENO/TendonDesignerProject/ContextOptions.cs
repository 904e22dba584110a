/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ContextOptions
    {
        internal static readonly ContextOptions userDataID;
    }
}
