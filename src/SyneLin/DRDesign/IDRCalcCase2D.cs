using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRCalcCase2D : IDRCalcCase
    {
        CalcCaseType CalcCaseType { get; }

        /// <summary>The loads of the case.</summary>
        IList<LoadImpulse2D> Impulses { get; }
    }
}
