using System.Windows.Annotations.Storage;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class PcitureEditor
    {
        protected internal static readonly PcitureEditor addressID = default;
    }
}
