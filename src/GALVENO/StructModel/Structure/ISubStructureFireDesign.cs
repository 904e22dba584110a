using System.Collections.Generic;
using GALVENO.StructModel.Structure.FireExposure;

namespace GALVENO.StructModel.Structure
{
    /// <summary>The fire design of a substructure: its fire exposures.</summary>
    public interface ISubStructureFireDesign
    {
        IList<IFireExposureInSubStructure> FireExposures { get; }
    }
}
