namespace FrameModeler.ViewModels
{
    /// <summary>Row of the local time axis table (DataGridLocalTimeAxis).</summary>
    public class LocalTimeAxisVM
    {
    }
}
