namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class OptionsLayout
    {
        internal static readonly OptionsLayout addressID = default;
    }
}
