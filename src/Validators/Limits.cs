/*
 * Defines two internal double constants, a lower bound below an upper bound.
 */
namespace Validators
{
    
    
    internal static class Limits
    {
        
        internal const double LowerLimit = 8.3E+08;
        
        internal const double UpperLimit = 1.04E+09;
    }
}
