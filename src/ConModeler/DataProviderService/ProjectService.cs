namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class ProjectService
    {
        protected internal static readonly ProjectService addressID = default;
    }
}
