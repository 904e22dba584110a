using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
    /// <summary>A load case of a substructure with the loads on its members.</summary>
    public interface IStructureLoadCase : ILoadCase
    {
        /// <summary>False for a load case left out of the check.</summary>
        bool IsActive { get; }

        /// <summary>True when the load case holds any load.</summary>
        bool HasLoads { get; }

        /// <summary>The kind of load the load case stands for in the check.</summary>
        Types.LoadCaseCheckType GetLoadCaseCheckType();

        /// <summary>Replaces the loads on line of the load case with the given list.</summary>
        void SetLoadsOnLine(IList<ILoadOnLine> loadsOnLine);

        /// <summary>The point loads on lines of the load case.</summary>
        IList<IPointLoadOnLine> GetPointLoadsOnLine();

        /// <summary>Replaces the point loads on lines of the load case with the given list.</summary>
        void SetPointLoadsOnLine(IList<IPointLoadOnLine> pointLoadsOnLine);
    }
}
