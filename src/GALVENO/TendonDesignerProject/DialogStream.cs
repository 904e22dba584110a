/*
 * Sealed class holding one static read-only field of its own type.
 */
using System.Xml.Serialization;

namespace GALVENO.TendonDesignerProject
{
    sealed class DialogStream
    {
        protected internal static readonly DialogStream userDataID;
    }
}
