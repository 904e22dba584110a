using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data common to the plate operations.</summary>
    [DataContract]
    public abstract class PlateDataBase : ConnectionCmdData
    {
        /// <summary>Thickness of the plate.</summary>
        [DataMember]
        public double Thickness { get; set; }

        /// <summary>Material of the plate, "#" followed by the material id.</summary>
        [DataMember]
        public string PlateMaterialName { get; set; }

        /// <summary>Plate editor shapes of the plates the operation makes.</summary>
        [DataMember]
        public IList<PlateEditorData> ShapeData { get; set; }
    }
}
