/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class OptionsContext
    {
        protected internal static readonly OptionsContext userDataID;
    }
}
