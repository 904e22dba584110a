namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class ConnectionDictionary
    {
        protected internal static readonly ConnectionDictionary addressID = default;
    }
}
