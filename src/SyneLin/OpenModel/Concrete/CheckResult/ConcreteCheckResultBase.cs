using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>Result of one check in one combination: internal forces, result, check value and its limit, and the nonconformities met.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultResponseEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultDiagramCapacityEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultShearEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultTorsionEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultInteractionEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteSLSCheckResultStressLimitationEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteSLSCheckResultCrackWidthEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteULSCheckResultFatigueEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteCheckDetailingEc2))]
    [System.Xml.Serialization.XmlInclude(typeof(ConcreteSLSCheckResultStiffnessEc2))]
    public abstract class ConcreteCheckResultBase
    {
        [DataMember]
        public ResultOfInternalForces InternalFores { get; set; }

        [DataMember]
        public List<NonConformity> NonConformities { get; set; } = new List<NonConformity>();

        [DataMember]
        public CheckResult Result { get; set; }

        [DataMember]
        public double CheckValue { get; set; }

        [DataMember]
        public double LimitCheckValue { get; set; }

        [DataMember]
        public CalculationType Check { get; set; }
    }
}
