namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class Pane
    {
        internal static readonly Pane addressID = default;
    }
}
