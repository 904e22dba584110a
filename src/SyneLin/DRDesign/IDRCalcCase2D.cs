using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRCalcCase2D : IDRCalcCase
    {
        CalcCaseType CalcCaseType { get; }

        /// <summary>The loads of the case.</summary>
        IList<LoadImpulse2D> Impulses { get; }

        /// <summary>
        /// The load impulses of the combination's cases merged into one list, each scaled by its
        /// factor and by the given load coefficients (vertical Z, material gammaM, horizontal X).
        /// </summary>
        IList<LoadImpulse2D> MergeLoadImpulsesInCombination(double coefficientZ, double coefficientGammaM, double coefficientX);
    }
}
