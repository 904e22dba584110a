/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class AssemblyTable
    {
        protected internal static readonly AssemblyTable userDataID;
    }
}
