/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ActivitySet
    {
        protected internal static readonly ActivitySet userDataID;
    }
}
