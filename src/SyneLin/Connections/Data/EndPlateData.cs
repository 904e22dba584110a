using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of an end plate operation; the data behind <see cref="IEndPlateParam"/>.</summary>
    [DataContract]
    public class EndPlateData : EndPlateDataBase
    {
        public EndPlateData()
        {
            MemberWeld = new WeldData();
            MemberFlangesWeld = new WeldData();
            Fastening = new FasteningData();
        }

        [DataMember]
        public bool IsBackingPlate { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberFlangesWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }
    }
}
