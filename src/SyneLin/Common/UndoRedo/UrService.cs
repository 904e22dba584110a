namespace SyneLin.Common.UndoRedo
{
    /// <summary>
    /// Undo/redo service of an editor that keeps no transactions.
    /// </summary>
    public class UrService : IUrService
    {
    }
}
