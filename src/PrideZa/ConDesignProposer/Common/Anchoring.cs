namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the anchorings of a connection, with their kinds.</summary>
    public class Anchoring : OperationCount
    {
        public AnchoringType AnchoringType { get; set; }
    }
}
