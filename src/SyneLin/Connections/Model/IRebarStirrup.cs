namespace SyneLin.Connections.Model
{
    /// <summary>A stirrup of a connection's reinforcement.</summary>
    public interface IRebarStirrup : IRebarBase
    {
    }
}
