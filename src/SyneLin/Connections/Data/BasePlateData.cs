using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a base plate operation; the data behind <see cref="IBasePlateParam"/>.</summary>
    [DataContract]
    public class BasePlateData : PlateDataBase
    {
        public BasePlateData()
        {
            Weld = new WeldData();
            FlangesWeld = new WeldData();
            ShearLugFlangesWeld = new WeldData();
            ShearLugWebsWeld = new WeldData();
            Fastening = new FasteningData();
        }

        [DataMember]
        public PlateSizeMethodTypes PlateSizeMethod { get; set; }

        [DataMember]
        public double OffsetTop { get; set; }

        [DataMember]
        public double OffsetBottom { get; set; }

        [DataMember]
        public double OffsetLeft { get; set; }

        [DataMember]
        public double OffsetRight { get; set; }

        /// <summary>Outer radius of a round plate shape.</summary>
        [DataMember]
        public double OuterRadius { get; set; }

        [DataMember]
        public ItemOrientation Orientation { get; set; }

        /// <summary>Offset of the foundation block, stored as text.</summary>
        [DataMember]
        public string FoundationBlockOffset { get; set; }

        [DataMember]
        public double FoundationBlockHeight { get; set; }

        [DataMember]
        public ShearForceTransferMethods ShearForceTransfer { get; set; }

        [DataMember]
        public BasePlateContactType BasePlateContact { get; set; }

        [DataMember]
        public double MortarJointThickness { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData FlangesWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData ShearLugFlangesWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData ShearLugWebsWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }
    }
}
