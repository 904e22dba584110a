using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    public enum Member1DType
    {
        Beam,
        Truss,
    }
}
