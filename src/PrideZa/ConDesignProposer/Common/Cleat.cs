namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the Cleat operations of a connection.</summary>
    public class Cleat : OperationCount
    {
    }
}
