namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the general plates of a connection, with their kinds.</summary>
    public class GeneralPlate : OperationCount
    {
        public GeneralPlateType GeneralPlateType { get; set; }
    }
}
