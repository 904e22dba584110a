using System;

namespace GALVENO.StructModel.Structure
{
    /// <summary>A part of the structural model cut out around a connection or a member.</summary>
    public interface ISubStructure
    {
        int Id { get; }

        /// <summary>Guid of the object the substructure was created from.</summary>
        Guid Guid { get; }

        string Name { get; }

        /// <summary>The members and supports of the substructure.</summary>
        ISubStructureGeometry Geometry { get; }

        /// <summary>The load cases of the substructure.</summary>
        ISubStructureLoading Loading { get; }

        /// <summary>The fire design of the substructure.</summary>
        ISubStructureFireDesign FireDesign { get; }

        /// <summary>The design members and user members of the substructure.</summary>
        ISubStructureMembersData MembersData { get; }

        /// <summary>The components and secondary members of the substructure.</summary>
        ISubStructureMemberGroup MemberGroup { get; }

        /// <summary>The geometry of the substructure (the same as <see cref="Geometry"/>).</summary>
        ISubStructureGeometry GetSubStructureGeometry();

        /// <summary>True when the substructure holds what is needed to open it in its editor.</summary>
        bool CanBeOpened();
    }
}
