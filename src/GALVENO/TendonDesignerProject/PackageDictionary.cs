/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class PackageDictionary
    {
        protected internal static readonly PackageDictionary userDataID;
    }
}
