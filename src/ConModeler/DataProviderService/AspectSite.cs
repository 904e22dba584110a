using System.Windows.Controls;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class AspectSite
    {
        protected internal static readonly AspectSite addressID = default;
    }
}
