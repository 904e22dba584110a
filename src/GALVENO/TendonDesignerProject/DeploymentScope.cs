/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class DeploymentScope
    {
        protected internal static readonly DeploymentScope userDataID;
    }
}
