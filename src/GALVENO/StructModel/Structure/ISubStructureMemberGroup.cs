using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
    /// <summary>
    /// The members of a substructure in two groups: its components and its secondary members
    /// that are not part of the net.
    /// </summary>
    public interface ISubStructureMemberGroup
    {
        IList<IDesignMemberInSubStructure> Components { get; }

        IList<IDesignMemberInSubStructure> SecondaryNotNetMembers { get; }
    }
}
