/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class PathSettings
    {
        protected internal static readonly PathSettings userDataID;
    }
}
