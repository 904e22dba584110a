namespace FrameModeler.ViewModels
{
    /// <summary>Row of the point moment table (DataGridMomentLoadPointOnBeamView).</summary>
    public class MomentLoadPointOnBeamVM
    {
    }
}
