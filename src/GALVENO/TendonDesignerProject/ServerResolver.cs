/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ServerResolver
    {
        protected internal static readonly ServerResolver userDataID;
    }
}
