namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed type whose lone static read-only field of the same type is null.
    /// </summary>
    sealed class ControlService
    {
        internal static readonly ControlService addressID = default;
    }
}
