namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the Stub operations of a connection.</summary>
    public class Stub : OperationCount
    {
    }
}
