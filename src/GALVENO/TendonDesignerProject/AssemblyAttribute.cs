/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class AssemblyAttribute
    {
        internal static readonly AssemblyAttribute userDataID;
    }
}
