using System;

namespace SyneLin.Connections.Model
{
    /// <summary>Restraints at the end of a beam segment: one flag a released direction.</summary>
    [Flags]
    public enum BeamSegmentEndFlags
    {
        None = 0,
        NoRestraint = None,
        X = 1,
        Y = 2,
        Z = 4,
        LoadNegatedFullyByParts = 8,
        eUsePartFlag = 16,
    }
}
