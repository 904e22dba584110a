using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
    /// <summary>The members of a substructure: the designed ones and the ones connected to them.</summary>
    public interface ISubStructureGeometry
    {
        /// <summary>The members designed in the substructure.</summary>
        IList<IDesignMemberInSubStructure> DesignMembers { get; }

        /// <summary>The members connected to the designed ones.</summary>
        IList<IDesignMemberInSubStructure> ConnectedMembers { get; }

        /// <summary>The concrete members of the substructure.</summary>
        IList<IDesignMemberInSubStructure> ConcreteMembers { get; }

        /// <summary>The members the substructure holds as geometry only (drawn as solids, not designed).</summary>
        IList<IDesignMemberInSubStructure> GeometricMembers { get; }

        /// <summary>The point supports of the substructure.</summary>
        IList<IPointSupportNode> PointSupports { get; }

        /// <summary>A copy of the geometry that can be changed without changing this one.</summary>
        ISubStructureGeometry CreateCopy();
    }
}
