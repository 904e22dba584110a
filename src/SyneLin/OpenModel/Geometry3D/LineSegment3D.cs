using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>A straight segment.</summary>
    [DataContract]
    [Serializable]
    public class LineSegment3D : Segment3D
    {
        public LineSegment3D()
        {
        }

        public LineSegment3D(Point3D start, Point3D end)
        {
            StartPoint = new ReferenceElement(start);
            EndPoint = new ReferenceElement(end);
        }
    }
}
