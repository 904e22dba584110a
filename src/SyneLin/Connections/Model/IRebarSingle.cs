namespace SyneLin.Connections.Model
{
    /// <summary>A single reinforcement bar of a connection.</summary>
    public interface IRebarSingle : IRebarBase
    {
    }
}
