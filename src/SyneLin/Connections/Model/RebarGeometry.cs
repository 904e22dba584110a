using System.Runtime.Serialization;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>The shape of one reinforcement bar: its centre line.</summary>
    [DataContract]
    public class RebarGeometry : IRebarGeometry
    {
        /// <summary>A deep copy of <paramref name="source"/>: the copy shares no segment or point with it.</summary>
        public RebarGeometry(IRebarGeometry source)
        {
            var geometry = new PolyLine3D();
            foreach (ISegment3D segment in source.Geometry.Segments)
            {
                if (segment is IArcSegment3D arc)
                {
                    geometry.Add(new ArcSegment3D(new Point3D(arc.StartPoint), new Point3D(arc.IntermedPoint), new Point3D(arc.EndPoint)));
                }
                else
                {
                    geometry.Add(new LineSegment3D(new Point3D(segment.StartPoint), new Point3D(segment.EndPoint)));
                }
            }

            Geometry = geometry;
        }

        [DataMember]
        public IPolyLine3D Geometry { get; set; }
    }
}
