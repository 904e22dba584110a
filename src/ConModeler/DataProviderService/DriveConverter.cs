namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class exposing one static read-only field of its own type, set to null.
    /// </summary>
    sealed class DriveConverter
    {
        internal static readonly DriveConverter addressID = default;
    }
}
