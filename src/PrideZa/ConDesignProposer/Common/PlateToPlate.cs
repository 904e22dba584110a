namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the PlateToPlate operations of a connection.</summary>
    public class PlateToPlate : OperationCount
    {
    }
}
