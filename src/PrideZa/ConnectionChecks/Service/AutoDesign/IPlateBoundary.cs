/*
 * Maximal plate height and length; extended for web and flange cases.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IPlateBoundary
    {
        double MaxPlateHeight { get; }
        double MaxPlateLength { get; }
    }
}
