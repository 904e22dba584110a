namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class ActivityHelper
    {
        internal static readonly ActivityHelper addressID = default;
    }
}
