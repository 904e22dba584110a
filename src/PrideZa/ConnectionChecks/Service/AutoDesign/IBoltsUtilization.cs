/*
 * Reports the maximal bolt utilization in shear.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsUtilization
    {
        double MaximalUtilizationInShear { get; }
    }
}
