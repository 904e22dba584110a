using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A straight 2D segment.</summary>
    [DataContract]
    [Serializable]
    public class LineSegment2D : Segment2D
    {
    }
}
