using System.Windows.Annotations;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class PaneType
    {
        internal static readonly PaneType addressID = default;
    }
}
