/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class NetworkQueue
    {
        protected internal static readonly NetworkQueue userDataID;
    }
}
