namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Sealed class with two static read-only fields of its own type, both set to null.
    /// </summary>
    sealed class DockingPaneFactory
    {
        protected internal static readonly DockingPaneFactory addressID = default;
        internal static readonly DockingPaneFactory namePosition = default;
    }
}
