namespace FrameModeler.ViewModels
{
    /// <summary>Row of the user load group editor (DataGridUserLG).</summary>
    public class UserTypeOfBridgeVM
    {
    }
}
