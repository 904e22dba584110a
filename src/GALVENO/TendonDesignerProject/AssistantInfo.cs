/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class AssistantInfo
    {
        protected internal static readonly AssistantInfo userDataID;
    }
}
