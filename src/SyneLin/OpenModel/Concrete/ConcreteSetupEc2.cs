using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>The EC2 concrete setup of the open model: its values, national annex and the annex values.</summary>
    [DataContract]
    [Serializable]
    public class ConcreteSetupEc2 : OpenElementId
    {
        [DataMember]
        public List<SetupValue> SetupValues { get; set; } = new List<SetupValue>();

        [DataMember]
        public NationalAnnexCode Annex { get; set; }

        [DataMember]
        public NadSetup Nad { get; set; }
    }
}
