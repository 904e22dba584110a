namespace SyneLin.Common.UndoRedo
{
    /// <summary>
    /// Undo/redo service of an editor; a view model resolves it from the container.
    /// </summary>
    public interface IUrService
    {
    }
}
