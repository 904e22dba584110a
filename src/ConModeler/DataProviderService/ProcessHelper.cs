using System.Security.Permissions;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class ProcessHelper
    {
        internal static readonly ProcessHelper addressID = default;
    }
}
