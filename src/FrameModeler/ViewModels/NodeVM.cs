namespace FrameModeler.ViewModels
{
    /// <summary>Row of the node table (DataGridNode).</summary>
    public class NodeVM
    {
    }
}
