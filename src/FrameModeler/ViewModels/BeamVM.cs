namespace FrameModeler.ViewModels
{
    /// <summary>Row of the beam table (DataGridBeam).</summary>
    public class BeamVM
    {
    }
}
