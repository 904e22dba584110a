/*
 * Sealed class with one internal static read-only field of its own type.
 */
using SyneLin.WsBasicTypes.Data;

namespace GALVENO.TendonDesignerProject
{
    sealed class DriveEventArgs
    {
        internal static readonly DriveEventArgs userDataID;
    }
}
