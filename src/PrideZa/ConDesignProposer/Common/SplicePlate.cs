namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the SplicePlate operations of a connection.</summary>
    public class SplicePlate : OperationCount
    {
    }
}
