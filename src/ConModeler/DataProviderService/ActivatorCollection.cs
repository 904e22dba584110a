namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class ActivatorCollection
    {
        protected internal static readonly ActivatorCollection addressID = default;
    }
}
