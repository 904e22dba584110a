/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class File
    {
        protected internal static readonly File userDataID;
    }
}
