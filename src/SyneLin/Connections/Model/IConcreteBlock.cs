using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>A concrete block (foundation) of a connection model.</summary>
    public interface IConcreteBlock : IConnectionPart
    {
        IMaterial Material { get; }

        /// <summary>Outline of the block in global coordinates.</summary>
        IRegion3D Geometry { get; set; }

        /// <summary>Local coordinate system of the block.</summary>
        IMatrix44 LCS { get; set; }

        /// <summary>Depth of the block, perpendicular to its outline.</summary>
        double Depth { get; }
    }
}
