using System.Resources;
using System.Windows.Annotations;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class IconManager
    {
        protected internal static readonly IconManager addressID = default;
    }
}
