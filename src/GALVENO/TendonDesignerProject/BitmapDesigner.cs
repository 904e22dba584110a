/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class BitmapDesigner
    {
        protected internal static readonly BitmapDesigner userDataID;
    }
}
