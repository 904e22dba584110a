/*
 * Bearing resistances keyed by plate id, with a single bolt shear resistance.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsResistances
    {
        IDictionary<int, double> BoltBearingResistancesByPlateID { get; }
        double BoltShearResistance { get; }
    }
}
