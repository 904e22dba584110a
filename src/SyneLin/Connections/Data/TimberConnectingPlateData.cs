using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a timber connecting plate operation; the data behind <see cref="ITimberConnectingPlateParam"/>.</summary>
    [DataContract]
    public class TimberConnectingPlateData : PlateDataBase
    {
        public TimberConnectingPlateData()
        {
            NewGussetPlateWeld = new WeldData();
            Weld = new WeldData();
            TonguePlateToLidWeld = new WeldData();
            InsertedPlateToLidWeld = new WeldData();
            LidWeld = new WeldData();
        }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData NewGussetPlateWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData TonguePlateToLidWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData InsertedPlateToLidWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData LidWeld { get; set; }
    }
}
