namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>How many design operations of one kind a connection has.</summary>
    public abstract class OperationCount
    {
        public int Quantity { get; set; }
    }
}
