/*
 * Derives a bolt group's eccentricity vector from its placement group.
 */
using CI.Geometry3D;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsEccentricityCalculator
    {
        Vector3D CalculateBoltsEccentricityVector(IBoltsPlacementsGroup boltsPlacementsGroup);
    }
}
