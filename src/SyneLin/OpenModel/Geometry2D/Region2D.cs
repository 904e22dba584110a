using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
    /// <summary>A 2D region: outline and openings.</summary>
    [DataContract]
    [Serializable]
    public class Region2D
    {
        [DataMember]
        public PolyLine2D Outline { get; set; }

        /// <summary>The outer contour (the same value as Outline).</summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public PolyLine2D ExternalContour
        {
            get { return Outline; }
            set { Outline = value; }
        }

        [DataMember]
        public List<PolyLine2D> Openings { get; set; } = new List<PolyLine2D>();
    }
}
