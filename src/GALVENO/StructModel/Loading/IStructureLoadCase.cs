using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
    /// <summary>A load case of a substructure with the loads on its members.</summary>
    public interface IStructureLoadCase : ILoadCase
    {
        /// <summary>False for a load case left out of the check.</summary>
        bool IsActive { get; }

        /// <summary>The loads along the members.</summary>
        IList<ILoadOnLine> LoadsOnLine { get; }
    }
}
