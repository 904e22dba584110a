/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class WindowStack
    {
        protected internal static readonly WindowStack userDataID;
    }
}
