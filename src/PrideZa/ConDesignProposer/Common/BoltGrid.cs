namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the BoltGrid operations of a connection.</summary>
    public class BoltGrid : OperationCount
    {
    }
}
