namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Count of the Stiffener operations of a connection.</summary>
    public class Stiffener : OperationCount
    {
    }
}
