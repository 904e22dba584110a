/*
 * Exposes the eccentricity of a bolt group as a 3D vector.
 */
using CI.Geometry3D;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsEccentricity
    {
        Vector3D BoltsEccentricityVector { get; }
    }
}
