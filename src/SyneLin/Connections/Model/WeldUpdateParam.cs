using System.Windows.Media.Media3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>A change queued for a weld whose geometry must be adapted (new type or new end points).</summary>
    public class WeldUpdateParam
    {
        /// <summary>The weld to adapt.</summary>
        public IWeld Weld { get; set; }

        public WeldTypeCode WeldType { get; set; }

        public Point3D EndWeldPoint1235 { get; set; }

        public Point3D EndWeldPoint18910 { get; set; }

        /// <summary>New end points of the weld line.</summary>
        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }

        /// <summary>Segment where a web meets the weld; null when there is none.</summary>
        public CI.Geometry3D.ISegment3D WebIntersectionLine { get; set; }
    }
}
