/*
 * Sealed class with one internal static read-only field of its own type.
 */
using SyneLin.WsBasicTypes.Data;

namespace GALVENO.TendonDesignerProject
{
    sealed class RegistrySerializer
    {
        internal static readonly RegistrySerializer userDataID;
    }
}
