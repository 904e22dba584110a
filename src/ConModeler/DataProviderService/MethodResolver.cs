namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Holds a single static read-only reference to its own type, initialized to null.
    /// </summary>
    sealed class MethodResolver
    {
        protected internal static readonly MethodResolver addressID = default;
    }
}
