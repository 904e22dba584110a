using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a cut of a beam by another part; the data behind <see cref="ICutBeamParam"/>.</summary>
    [DataContract]
    public class CutBeamData : ConnectionCmdData
    {
        public CutBeamData()
        {
            Weld = new WeldData();
            FlangesWeld = new WeldData();
        }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string CuttingObjectPath { get; set; }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string ModifiedObjectPath { get; set; }

        [DataMember]
        public double Offset { get; set; }

        [DataMember]
        public bool IsWeld { get; set; }

        [DataMember]
        public bool ExtendToPlane { get; set; }

        [DataMember]
        public CutOrientation Orientation { get; set; }

        [DataMember]
        public CutPart CutPartOnMem1 { get; set; }

        [DataMember]
        public CutMethod Method { get; set; }

        [DataMember]
        public DistanceComparison PlaneOnCuttingObject { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData FlangesWeld { get; set; }
    }
}
