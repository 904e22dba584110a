using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
    /// <summary>The loading of a substructure: its load cases.</summary>
    public interface ISubStructureLoading
    {
        int Id { get; }

        List<IStructureLoadCase> LoadCases { get; }
    }
}
