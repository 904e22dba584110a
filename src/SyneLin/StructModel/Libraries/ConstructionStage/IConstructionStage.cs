using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
    /// <summary>A construction stage of the structural model, with the load cases that act in it.</summary>
    public interface IConstructionStage
    {
        IEnumerable<ILoadCase> LoadCases { get; }
    }
}
