/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class IconManager
    {
        protected internal static readonly IconManager userDataID;
    }
}
