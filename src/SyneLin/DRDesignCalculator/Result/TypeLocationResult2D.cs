/*
 * Lists eight location choices, implicitly numbered 0 (InCentres) through 7 (Base).
 */
namespace SyneLin.DRDesignCalculator.Result;

public enum TypeLocationResult2D
{
    InCentres,
    InNodesAvg,
    MaxCentres,
    MaxNodes,
    MinCentres,
    MinNodes,
    InCentresCSA,
    Base,
}
