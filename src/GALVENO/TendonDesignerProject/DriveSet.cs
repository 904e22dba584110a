/*
 * Sealed class holding one static read-only field of its own type.
 */
namespace GALVENO.TendonDesignerProject
{
    sealed class DriveSet
    {
        protected internal static readonly DriveSet userDataID;
    }
}
