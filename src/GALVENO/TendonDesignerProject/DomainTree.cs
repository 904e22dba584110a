/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class DomainTree
    {
        protected internal static readonly DomainTree userDataID;
    }
}
