using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of an end plate on flanges operation; the data behind <see cref="IEndPlateOnFlangesParam"/>.</summary>
    [DataContract]
    public class EndPlateOnFlangesData : EndPlateDataBase
    {
        public EndPlateOnFlangesData()
        {
            MemberWeld = new WeldData();
            MemberFlangesWeld = new WeldData();
            PlateWeld = new WeldData();
            StiffenerWeld = new WeldData();
        }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberFlangesWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData PlateWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData StiffenerWeld { get; set; }
    }
}
