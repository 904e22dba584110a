namespace SyneLin.Common
{
    /// <summary>
    /// Wrapper over one data-input item that a view model (IDiViewModel) shows; Id names the item.
    /// </summary>
    public interface IDiWrapper
    {
        int Id { get; }
    }
}
