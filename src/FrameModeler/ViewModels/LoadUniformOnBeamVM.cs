namespace FrameModeler.ViewModels
{
    /// <summary>Row of the uniform load table (DataGridUniformLoadOnLine).</summary>
    public class LoadUniformOnBeamVM
    {
    }
}
