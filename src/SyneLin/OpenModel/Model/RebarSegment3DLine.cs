using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A straight segment of a bar polyline.</summary>
    [DataContract]
    [Serializable]
    public class RebarSegment3DLine : RebarSegment3D
    {
    }
}
