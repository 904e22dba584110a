/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class ConditionDesigner
    {
        protected internal static readonly ConditionDesigner userDataID;
    }
}
