/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class SelectionList
    {
        protected internal static readonly SelectionList userDataID;
    }
}
