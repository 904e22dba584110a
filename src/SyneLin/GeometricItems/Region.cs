using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.GeometricItems
{
    /// <summary>A 2D region: an outline and its openings.</summary>
    [DataContract]
    public class Region
    {
        public Region()
        {
            Outline = new Polyline();
            Openings = new List<Polyline>();
        }

        [DataMember]
        public Polyline Outline { get; set; }

        [DataMember]
        public List<Polyline> Openings { get; set; }
    }
}
