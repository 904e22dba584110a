using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteULSCheckResultInteractionEc2 : ConcreteULSCheckResultInteraction
    {
        [DataMember]
        public double Ned { get; set; }

        [DataMember]
        public double Medy { get; set; }

        [DataMember]
        public double Medz { get; set; }

        [DataMember]
        public double Ved { get; set; }

        [DataMember]
        public double Ted { get; set; }

        [DataMember]
        public double CheckValueShearAndTorsion { get; set; }

        [DataMember]
        public double CheckValueShearTorsionAndBending { get; set; }
    }
}
