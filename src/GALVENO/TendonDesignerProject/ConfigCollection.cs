/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ConfigCollection
    {
        protected internal static readonly ConfigCollection userDataID;
    }
}
