namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the GussetPlate operations of a connection, with the materials of their plates.</summary>
    public class GussetPlate : OperationCount
    {
        public MaterialType MaterialType { get; set; }
    }
}
