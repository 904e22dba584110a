namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the EndPlate operations of a connection.</summary>
    public class EndPlate : OperationCount
    {
    }
}
