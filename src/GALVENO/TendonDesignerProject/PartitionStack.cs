/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class PartitionStack
    {
        protected internal static readonly PartitionStack userDataID;
    }
}
