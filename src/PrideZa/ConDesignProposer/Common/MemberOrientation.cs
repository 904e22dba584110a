using SyneLin.Connections.Topology;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Orientation of a member of a typology: the half-axis of the bearing member it lies on.</summary>
    public class MemberOrientation
    {
        public Halfaxis Halfaxis { get; set; }
    }
}
