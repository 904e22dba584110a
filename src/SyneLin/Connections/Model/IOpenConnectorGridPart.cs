namespace SyneLin.Connections.Model
{
    /// <summary>A plate of the open model of a connection that a connector grid passes through.</summary>
    public interface IOpenConnectorGridPart
    {
    }
}
