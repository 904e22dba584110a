using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>Base of the coordinate systems.</summary>
    [DataContract]
    [Serializable]
    [XmlInclude(typeof(CoordSystemByVector))]
    [XmlInclude(typeof(CoordSystemByPoint))]
    public abstract class CoordSystem
    {
    }
}
