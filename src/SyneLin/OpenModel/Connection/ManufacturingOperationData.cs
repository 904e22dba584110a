namespace SyneLin.OpenModel.Connection
{
    /// <summary>Data of one manufacturing operation that a step of a connection creates.</summary>
    public class ManufacturingOperationData
    {
    }
}
