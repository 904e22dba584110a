/*
 * Pairs a design data contract with its recorder info in one object that DataContract
 * serialization can carry. Default builds a starting instance from the Default values of both
 * types.
 */
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using PrideZa.WS;
using PrideZa.WS.ServiceContract;
using System.Runtime.Serialization;
using System.Security;

namespace DRDModeler.DRDPlugIn
{
    [DataContract]
    public class DRDDataManagerData
    {
        [DataMember]
        public DRDDataContract Data { get; set; }

        [DataMember]
        public SyneLin.Common.WsDataRecorderInfo RecorderInfo { get; set; }


        /// <summary>
        /// Each read constructs a new wrapper object, so changing its properties does not alter
        /// what later reads return.
        /// </summary>
        public static DRDDataManagerData Default
        {
            get
            {
                return new DRDDataManagerData
                {
                    Data = DRDDataContract.Default,
                    RecorderInfo = SyneLin.Common.WsDataRecorderInfo.Default
                };
            }
        }
    }
}
