/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ToolbarQueue
    {
        protected internal static readonly ToolbarQueue userDataID;
    }
}
