/*
 * Bolt group geometry: centre of gravity and, keyed by bolt id, distances from it and distance
 * vectors.
 */
using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    public interface IBoltsGroupGeometry
    {
        IPoint3D CenterOfGravity { get; }
        Dictionary<int, double> DistancesFromCOGByBoltID { get; }
        Dictionary<int, Vector3D> DistancesVectorsByBoltID { get; }
    }
}
