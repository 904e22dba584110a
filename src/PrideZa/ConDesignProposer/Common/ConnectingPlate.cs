namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the ConnectingPlate operations of a connection, with the materials of their plates.</summary>
    public class ConnectingPlate : OperationCount
    {
        public MaterialType MaterialType { get; set; }
    }
}
