using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.GeometricItems
{
    /// <summary>A 2D polyline: a start point segment followed by line and arc segments.</summary>
    [DataContract]
    public class Polyline
    {
        public Polyline()
        {
            Segments = new List<Segment>();
        }

        [DataMember]
        public List<Segment> Segments { get; set; }

        /// <summary>The segments (same list as <see cref="Segments"/>).</summary>
        public List<Segment> Items => Segments;

        public List<Segment> GetSegments() => Segments;
    }
}
