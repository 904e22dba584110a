namespace FrameModeler.ViewModels
{
    /// <summary>Row of the nodal load table (DataGridLoadInNode).</summary>
    public class LoadInNodeVM
    {
    }
}
