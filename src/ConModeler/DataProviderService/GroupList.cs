namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class GroupList
    {
        protected internal static readonly GroupList addressID = default;
    }
}
