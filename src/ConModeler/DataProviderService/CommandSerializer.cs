namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class CommandSerializer
    {
        protected internal static readonly CommandSerializer addressID = default;
    }
}
