/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class RegistryManager
    {
        protected internal static readonly RegistryManager userDataID;
    }
}
