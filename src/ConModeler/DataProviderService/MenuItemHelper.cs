namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Holds a single static read-only reference to its own type, initialized to null.
    /// </summary>
    sealed class MenuItemHelper
    {
        internal static readonly MenuItemHelper addressID = default;
    }
}
