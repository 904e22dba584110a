/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class TextFileContext
    {
        internal static readonly TextFileContext userDataID;
    }
}
