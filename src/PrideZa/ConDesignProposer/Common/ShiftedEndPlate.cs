namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the ShiftedEndPlate operations of a connection.</summary>
    public class ShiftedEndPlate : OperationCount
    {
    }
}
