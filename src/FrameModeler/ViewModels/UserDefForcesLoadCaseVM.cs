namespace FrameModeler.ViewModels
{
    /// <summary>Row of the user-defined forces load case table (DataGridUserDefinedForcesActLC).</summary>
    public class UserDefForcesLoadCaseVM
    {
    }
}
