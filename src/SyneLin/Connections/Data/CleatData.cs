using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a cleat operation; the data behind <see cref="ICleatParam"/>.</summary>
    [DataContract]
    public class CleatData : PlateDataBase
    {
        public CleatData()
        {
            Weld = new WeldData();
            Weld2 = new WeldData();
        }

        /// <summary>Weld of the first leg.</summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        /// <summary>Weld of the second leg.</summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld2 { get; set; }
    }
}
