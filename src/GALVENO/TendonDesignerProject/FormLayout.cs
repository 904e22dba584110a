/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class FormLayout
    {
        protected internal static readonly FormLayout userDataID;
    }
}
