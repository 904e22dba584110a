/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class MenuList
    {
        protected internal static readonly MenuList userDataID;
    }
}
