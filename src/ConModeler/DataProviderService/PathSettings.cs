namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class PathSettings
    {
        internal static readonly PathSettings addressID = default;
    }
}
