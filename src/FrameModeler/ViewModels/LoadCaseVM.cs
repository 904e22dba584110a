namespace FrameModeler.ViewModels
{
    /// <summary>Row of the frame load case table (DataGridLC).</summary>
    public class LoadCaseVM
    {
    }
}
