/*
 * Sealed class holding one static read-only field of its own type.
 */
using System.Resources;

namespace GALVENO.TendonDesignerProject
{
    sealed class ConfigSettings
    {
        protected internal static readonly ConfigSettings userDataID;
    }
}
