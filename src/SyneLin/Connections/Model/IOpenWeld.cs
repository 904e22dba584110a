namespace SyneLin.Connections.Model
{
    /// <summary>A weld as the open model of a connection describes it.</summary>
    public interface IOpenWeld
    {
    }
}
