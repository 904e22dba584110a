namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class Deployment
    {
        protected internal static readonly Deployment addressID = default;
    }
}
