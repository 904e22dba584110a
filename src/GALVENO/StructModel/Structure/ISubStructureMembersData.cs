using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
    /// <summary>The design members of a substructure and the members the user added to it.</summary>
    public interface ISubStructureMembersData
    {
        IList<IDesignMemberInSubStructure> DesignMembers { get; }

        IList<IDesignMemberInSubStructure> UserMembers { get; }
    }
}
