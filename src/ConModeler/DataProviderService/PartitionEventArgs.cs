namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Holds a single static read-only reference to its own type, initialized to null.
    /// </summary>
    sealed class PartitionEventArgs
    {
        internal static readonly PartitionEventArgs addressID = default;
    }
}
