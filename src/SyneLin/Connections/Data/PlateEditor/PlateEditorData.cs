using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>Data of a plate edited in the plate editor: its kind, thickness, edges and editing operations.</summary>
    [DataContract]
    public class PlateEditorData
    {
        /// <summary>The shared default plate data; callers set its part type before use.</summary>
        public static PlateEditorData Default { get; } = new PlateEditorData();

        [DataMember]
        public PartType PartType { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        /// <summary>Number of edges of the plate outline.</summary>
        [DataMember]
        public int CountEdge { get; set; }

        /// <summary>True when the edges are welded.</summary>
        [DataMember]
        public bool IsWeldEdge { get; set; }

        /// <summary>Editing operations applied to the plate, in order.</summary>
        [DataMember]
        public List<object> Operations { get; set; } = new List<object>();
    }
}
