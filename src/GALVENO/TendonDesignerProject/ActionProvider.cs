/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ActionProvider
    {
        protected internal static readonly ActionProvider userDataID;
    }
}
