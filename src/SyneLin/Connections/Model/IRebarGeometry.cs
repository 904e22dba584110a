using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>The shape of one reinforcement bar: its centre line.</summary>
    public interface IRebarGeometry
    {
        /// <summary>Centre line of the bar (lines and arcs).</summary>
        IPolyLine3D Geometry { get; }
    }
}
