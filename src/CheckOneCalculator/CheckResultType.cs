/*
 * Defines two int-backed values numbered from 1, so the default of zero matches neither.
 */
namespace CheckOneCalculator
{
    public enum CheckResultType : int
    {
        Brief = 1,
        Detailed = 2,
    }
}
