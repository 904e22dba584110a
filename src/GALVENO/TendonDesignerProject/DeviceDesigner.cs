/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class DeviceDesigner
    {
        protected internal static readonly DeviceDesigner userDataID;
    }
}
