/*
 * Sealed class holding one static read-only field of its own type.
 */
using SyneLin.LTools.Data;

namespace GALVENO.TendonDesignerProject
{
    sealed class ToolbarList
    {
        protected internal static readonly ToolbarList userDataID;
    }
}
