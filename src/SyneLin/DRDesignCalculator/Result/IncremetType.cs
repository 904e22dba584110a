/*
 * Defines a two-valued enum; Peak is 0, so it is the default value.
 */
namespace SyneLin.DRDesignCalculator.Result;

public enum IncremetType
{
    Peak,
    Failure,
}
