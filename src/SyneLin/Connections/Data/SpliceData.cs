using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a splice operation; the data behind <see cref="ISpliceParam"/>.</summary>
    [DataContract]
    public class SpliceData : PlateDataBase
    {
        public SpliceData()
        {
            Weld = new WeldData();
            TransversalWeld = new WeldData();
            Fastening = new FasteningData();
        }

        [DataMember]
        public double B1 { get; set; }

        [DataMember]
        public double B2 { get; set; }

        [DataMember]
        public double Offset1 { get; set; }

        [DataMember]
        public double Offset2 { get; set; }

        [DataMember]
        public double TopOfSteelOffset { get; set; }

        [DataMember]
        public PlateSideCode NewSplicePosition { get; set; }

        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        [DataMember]
        public PositionRelatedTo PositionRelatedTo { get; set; }

        [DataMember]
        public bool IsBackingPlate { get; set; }

        [DataMember]
        public double BackingPlateThickness { get; set; }

        [DataMember]
        public double BackingPlateOffset { get; set; }

        /// <summary>Longitudinal weld.</summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData TransversalWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }
    }
}
