/*
 * Sealed class with one internal static read-only field of its own type.
 */
using SyneLin.WsBasicTypes.Data;

namespace GALVENO.TendonDesignerProject
{
    sealed class ToolbarHelper
    {
        internal static readonly ToolbarHelper userDataID;
    }
}
