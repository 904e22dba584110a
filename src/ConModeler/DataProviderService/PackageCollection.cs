using System.Windows.Annotations;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class PackageCollection
    {
        internal static readonly PackageCollection addressID = default;
    }
}
