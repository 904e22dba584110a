/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ToolbarSerializer
    {
        protected internal static readonly ToolbarSerializer userDataID;
    }
}
