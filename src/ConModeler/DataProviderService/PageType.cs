namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class PageType
    {
        protected internal static readonly PageType addressID = default;
    }
}
