/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class SelectionFactory
    {
        protected internal static readonly SelectionFactory userDataID;
    }
}
