namespace FrameModeler.ViewModels
{
    /// <summary>Row of the user-defined forces position editor (UserDefForcesPositionsGridEditor).</summary>
    public class UserDefForcesPositionVM
    {
    }
}
