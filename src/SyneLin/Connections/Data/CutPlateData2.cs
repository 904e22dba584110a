using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a cut of a plate (second form); the data behind <see cref="ICutPlateParam2"/>.</summary>
    [DataContract]
    public class CutPlateData2 : ConnectionCmdData
    {
        /// <summary>Script (path) of the part that is cut.</summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string ModifiedObject { get; set; }

        /// <summary>Script (path) of the part that cuts.</summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string CuttingObject { get; set; }

        [DataMember]
        public CutMethod CutMethod { get; set; }

        [DataMember]
        public PlateSideCode RemainingPart { get; set; }

        [DataMember]
        public double Offset { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        /// <summary>The same weld as <see cref="Weld"/>, under the name the parameter wrapper reads.</summary>
        public WeldData WeldData { get => Weld; set => Weld = value; }
    }
}
