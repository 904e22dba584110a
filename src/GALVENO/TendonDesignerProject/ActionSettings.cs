/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ActionSettings
    {
        protected internal static readonly ActionSettings userDataID;
    }
}
