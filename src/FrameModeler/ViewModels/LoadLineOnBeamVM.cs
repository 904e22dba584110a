namespace FrameModeler.ViewModels
{
    /// <summary>Row of the line load table (DataGridLoadOnLine).</summary>
    public class LoadLineOnBeamVM
    {
    }
}
