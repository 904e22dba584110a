using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>The plane of a coordinate system given by a point.</summary>
    public enum Plane
    {
        XY,
        YZ,
        ZX,
    }
}
