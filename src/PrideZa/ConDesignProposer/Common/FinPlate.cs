namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the FinPlate operations of a connection.</summary>
    public class FinPlate : OperationCount
    {
    }
}
