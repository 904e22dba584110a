/*
 * Reports the maximal utilization reached in a plate.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IPlateUtilizationCalculator
    {
        double MaximalPlateUtilization { get; }
    }
}
