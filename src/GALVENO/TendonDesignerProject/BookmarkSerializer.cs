/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class BookmarkSerializer
    {
        protected internal static readonly BookmarkSerializer userDataID;
    }
}
