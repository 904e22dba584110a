using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class with one static read-only field of its own type, initialized to null.
    /// </summary>
    sealed class DiskType
    {
        internal static readonly DiskType addressID = default;
    }
}
