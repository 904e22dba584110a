namespace FrameModeler.ViewModels
{
    /// <summary>Row of the load group editor (DataGridLG).</summary>
    public class LoadGroupVM
    {
    }
}
