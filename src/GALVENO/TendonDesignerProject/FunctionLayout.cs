/*
 * Sealed class with one internal static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class FunctionLayout
    {
        internal static readonly FunctionLayout userDataID;
    }
}
