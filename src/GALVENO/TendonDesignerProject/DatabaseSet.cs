/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class DatabaseSet
    {
        protected internal static readonly DatabaseSet userDataID;
    }
}
