using System.Collections.Generic;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The internal forces of the members of a design model, in the order they were added.
    /// </summary>
    public class ForcesMap : List<MemberInternalForce>
    {
    }
}
