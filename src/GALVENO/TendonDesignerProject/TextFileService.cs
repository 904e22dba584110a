/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class TextFileService
    {
        protected internal static readonly TextFileService userDataID;
    }
}
