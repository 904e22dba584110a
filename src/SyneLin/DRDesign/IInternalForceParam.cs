using System.Collections.Generic;
using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of the internal-force command: the internal forces given for the members and whether
    /// equilibrium must hold strictly.
    /// </summary>
    public interface IInternalForceParam
    {
        string Name { get; }

        /// <summary>The given internal forces, in the order given.</summary>
        ForcesMap ForcesMap { get; }

        IList<MemberInternalForce> MemberInternalForces { get; }

        IList<MemberInternalForce> InternalForces { get; }

        /// <summary>Forces that do not balance are reported as an error rather than a warning.</summary>
        bool IsStrictEquilibrium { get; }

        /// <summary>Id of the node the forces were taken at.</summary>
        int NodeId { get; }
    }
}
