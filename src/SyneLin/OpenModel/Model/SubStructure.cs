using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    [DataContract]
    [Serializable]
    public class SubStructure : OpenElementId
    {
    }
}
