/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class TreeNodeProvider
    {
        protected internal static readonly TreeNodeProvider userDataID;
    }
}
