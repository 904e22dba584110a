using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRCalcCase3D : IDRCalcCase
    {
        CalcCaseType CalcCaseType { get; set; }

        CombinationType CombinationType { get; set; }

        LoadInputType InputType { get; set; }

        /// <summary>The loads of the case.</summary>
        IList<LoadImpulse3D> Impulses { get; }
    }
}
