namespace FrameModeler.ViewModels
{
    /// <summary>Row of the construction stages table (DataGridConstructionStages).</summary>
    public class ConstructionStagesVM
    {
    }
}
