namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class MenuCollection
    {
        internal static readonly MenuCollection addressID = default;
    }
}
