/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ContextInvoker
    {
        protected internal static readonly ContextInvoker userDataID;
    }
}
