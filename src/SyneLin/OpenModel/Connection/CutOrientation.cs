using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    public enum CutOrientation
    {
        Parallel,
        Longitudinal,
        Beam,
        RefBeam,
        eCoordinateSystem,
    }
}
