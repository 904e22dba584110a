namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the Opening operations of a connection.</summary>
    public class Opening : OperationCount
    {
    }
}
