namespace FrameModeler.ViewModels
{
    /// <summary>Row of the point load table (DataGridLoadPointOnBeamView).</summary>
    public class LoadPointOnBeamVM
    {
    }
}
