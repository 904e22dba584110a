/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class RegistryHelper
    {
        protected internal static readonly RegistryHelper userDataID;
    }
}
