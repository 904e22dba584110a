using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.GeometricItems
{
    /// <summary>
    /// One piece of a 2D polyline, SVG style: a start point or a line holds the end point (x, y); an arc holds
    /// radius, large-arc flag, sweep flag and the end point (x, y).
    /// </summary>
    [DataContract]
    public class Segment
    {
        public Segment()
        {
            Coordinates = new List<double>();
        }

        private Segment(SegmentType type, params double[] coordinates)
        {
            Type = type;
            Coordinates = new List<double>(coordinates);
        }

        [DataMember]
        public SegmentType Type { get; set; }

        [DataMember]
        public List<double> Coordinates { get; set; }

        /// <summary>The values of the segment (see <see cref="Coordinates"/>).</summary>
        public List<double> GetPoints() => Coordinates;

        public static Segment StartPoint(double x, double y) => new Segment(SegmentType.StartPoint, x, y);

        public static Segment LineSegment(double x, double y) => new Segment(SegmentType.Line, x, y);

        public static Segment ArcSegment(double radius, int largeArcFlag, int sweepFlag, double x, double y) => new Segment(SegmentType.Arc, radius, largeArcFlag, sweepFlag, x, y);
    }
}
