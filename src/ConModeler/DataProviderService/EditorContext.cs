namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class EditorContext
    {
        internal static readonly EditorContext addressID = default;
    }
}
