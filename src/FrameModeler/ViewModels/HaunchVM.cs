namespace FrameModeler.ViewModels
{
    /// <summary>Row of the haunch tables (DataGridHaunch, DataGridFrameHaunch).</summary>
    public class HaunchVM
    {
    }
}
