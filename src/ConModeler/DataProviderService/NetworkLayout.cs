namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class NetworkLayout
    {
        protected internal static readonly NetworkLayout addressID = default;
    }
}
