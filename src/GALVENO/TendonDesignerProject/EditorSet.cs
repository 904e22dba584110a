/*
 * Sealed class holding one static read-only field of its own type.
 */
using System.Windows;

namespace GALVENO.TendonDesignerProject
{
    sealed class EditorSet
    {
        protected internal static readonly EditorSet userDataID;
    }
}
