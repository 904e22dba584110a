/*
 * Per bolt id, lists of bearing and of shear force values.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsInternalForces
    {
        IDictionary<int, IList<double>> BoltBearingForcesByBoltID { get; }
        IDictionary<int, IList<double>> BoltShearForcesByBoltID { get; }
    }
}
