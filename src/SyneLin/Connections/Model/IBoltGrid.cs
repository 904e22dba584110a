/*
 * A bolt grid, which is a fastener grid, a contact and a connection part, exposing its bolt shear
 * interaction setting.
 */
using SyneLin.OpenModel.Parameters;
namespace SyneLin.Connections.Model
{
    using SyneLin.Connections.Data;

    public interface IBoltGrid : IFastenerGrid, IContact, IConnectionPart
    {
        BoltShearType ApplyInteractionBolt { get; }
    }
}
