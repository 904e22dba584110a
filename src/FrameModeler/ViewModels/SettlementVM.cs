namespace FrameModeler.ViewModels
{
    /// <summary>Row of the settlement load table (DataGridSettlementsLoad).</summary>
    public class SettlementVM
    {
    }
}
