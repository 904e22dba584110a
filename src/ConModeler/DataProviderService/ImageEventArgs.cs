namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class ImageEventArgs
    {
        internal static readonly ImageEventArgs addressID = default;
    }
}
