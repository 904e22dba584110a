/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ConnectionLoader
    {
        internal static readonly ConnectionLoader userDataID;
    }
}
