namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Holds a single static read-only reference to its own type, initialized to null.
    /// </summary>
    sealed class PcitureDictionary
    {
        protected internal static readonly PcitureDictionary addressID = default;
    }
}
