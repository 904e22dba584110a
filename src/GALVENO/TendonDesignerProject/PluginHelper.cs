/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class PluginHelper
    {
        protected internal static readonly PluginHelper userDataID;
    }
}
