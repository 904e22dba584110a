/*
 * Defines three int-backed options numbered from 1, so the default of zero matches none.
 */
namespace CheckOneCalculator
{
    public enum SectionCheckFilter : int
    {
        NoFilter = 1,
        EdgeSections = 2,
        Custom = 3,
    }
}
