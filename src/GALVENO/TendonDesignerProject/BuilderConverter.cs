/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class BuilderConverter
    {
        protected internal static readonly BuilderConverter userDataID;
    }
}
