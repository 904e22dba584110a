namespace FrameModeler.ViewModels
{
    /// <summary>Row of the second point load table (DataGridLoadPoint2OnBeamView).</summary>
    public class LoadPoint2OnBeamVM
    {
    }
}
