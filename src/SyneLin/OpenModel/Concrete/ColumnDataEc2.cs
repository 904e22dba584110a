using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>Column data of an EC2 concrete member (buckling lengths, imperfections, second order effects).</summary>
    [DataContract]
    [Serializable]
    public class ColumnDataEc2
    {
        [DataMember]
        public InputValue ImperfectionsInput { get; set; }

        [DataMember]
        public InputValue SecondOrderEffectInput { get; set; }

        [DataMember]
        public bool CalculateY { get; set; }

        [DataMember]
        public bool CalculateZ { get; set; }

        [DataMember]
        public double L { get; set; }

        [DataMember]
        public InputValue EffectiveLength { get; set; }

        [DataMember]
        public double L0Y { get; set; }

        [DataMember]
        public double L0Z { get; set; }

        [DataMember]
        public bool FemLenghtFromFlexibleSupport { get; set; }

        [DataMember]
        public double FemL0Y { get; set; }

        [DataMember]
        public double FemL0Z { get; set; }

        [DataMember]
        public SupportType SupportTopY { get; set; }

        [DataMember]
        public SupportType SupportTopZ { get; set; }

        [DataMember]
        public SupportType SupportBottomY { get; set; }

        [DataMember]
        public SupportType SupportBottomZ { get; set; }

        [DataMember]
        public ImperfectionDirection ImperfectionDirection { get; set; }

        [DataMember]
        public bool BracedY { get; set; }

        [DataMember]
        public bool BracedZ { get; set; }

        [DataMember]
        public bool GeometricImperfectionsULS { get; set; }

        [DataMember]
        public bool GeometricImperfectionsSLS { get; set; }

        [DataMember]
        public EffectConsideredType EffectConsidered { get; set; }

        [DataMember]
        public double TotalL { get; set; }

        [DataMember]
        public int NumberOfVerticalMembersY { get; set; }

        [DataMember]
        public int NumberOfVerticalMembersZ { get; set; }

        [DataMember]
        public bool Calculation2ndOrderEffect { get; set; }

        [DataMember]
        public SecondOrderEffectMethodEc2 SecondOrderEffectMethod { get; set; }

        [DataMember]
        public ValueTypec0 ValueTypeOfc0Y { get; set; }

        [DataMember]
        public double UserValuec0Y { get; set; }

        [DataMember]
        public ValueTypec0 ValueTypeOfc0Z { get; set; }

        [DataMember]
        public double UserValuec0Z { get; set; }

        [DataMember]
        public ValueTypec ValueTypeOfcY { get; set; }

        [DataMember]
        public double UserValuecY { get; set; }

        [DataMember]
        public ValueTypec ValueTypeOfcZ { get; set; }

        [DataMember]
        public double UserValuecZ { get; set; }
    }
}
