namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class holding one static read-only field that is left at its null default.
    /// </summary>
    sealed class ActionToken
    {
        protected internal static readonly ActionToken addressID;
    }
}
