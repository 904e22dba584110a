using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    [DataContract]
    [Serializable]
    public class ResultOfInternalForces : ResultBase
    {
        [DataMember]
        public double N { get; set; }

        [DataMember]
        public double Qy { get; set; }

        [DataMember]
        public double Qz { get; set; }

        [DataMember]
        public double Mx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double Mz { get; set; }
    }
}
