/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class NetworkFactory
    {
        protected internal static readonly NetworkFactory userDataID;
    }
}
