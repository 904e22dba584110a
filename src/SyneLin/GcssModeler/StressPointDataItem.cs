using System.Runtime.Serialization;

namespace SyneLin.GcssModeler
{
    /// <summary>
    /// A stress point (fibre) of a general cross-section: its position, kind, order number and the
    /// component it belongs to.
    /// </summary>
    [DataContract]
    public class StressPointDataItem
    {
        /// <summary>Order number of the point.</summary>
        [DataMember]
        public int StressPointIndex { get; set; }

        public int PointCount { get => StressPointIndex; set => StressPointIndex = value; }

        public int IndexMultiplier { get => StressPointIndex; set => StressPointIndex = value; }

        [DataMember]
        public StressPointType StressPointType { get; set; }

        /// <summary>The order number under the name the L-shape fibre builders use.</summary>
        public int Material { get => StressPointIndex; set => StressPointIndex = value; }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Z { get; set; }

        /// <summary>Id of the component the point belongs to.</summary>
        [DataMember]
        public int AssociatedComponentId { get; set; }

        public int ComponentId { get => AssociatedComponentId; set => AssociatedComponentId = value; }

        [DataMember]
        public bool Hollow { get; set; }

        [DataMember]
        public double FailureStrain { get; set; }

        [DataMember]
        public double EffectiveStrain { get; set; }

        [DataMember]
        public bool IsArtificialFlag { get; set; }

        [DataMember]
        public bool IsConstant { get; set; }

        /// <summary>Angle of the point.</summary>
        [DataMember]
        public double Angle { get; set; }

        /// <summary>Whether the point lies on a haunch.</summary>
        [DataMember]
        public bool IsHaunch { get; set; }
    }
}
