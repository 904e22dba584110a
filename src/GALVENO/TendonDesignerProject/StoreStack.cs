/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class StoreStack
    {
        protected internal static readonly StoreStack userDataID;
    }
}
