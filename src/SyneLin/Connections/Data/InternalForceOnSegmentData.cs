namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;
    using SyneLin.OpenModel.Connection;

    /// <summary>
    /// internal forces from SOF
    /// </summary>
    [DataContract]
    public class InternalForceOnSegmentData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalForceOnSegmentData"/> class.
        /// </summary>
        public InternalForceOnSegmentData()
        {
        }

        /// <summary>
        /// Gets or sets the BeamSegmentId.
        /// </summary>
        [DataMember]
        public int BeamSegmentId { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets the effects as n.
        /// </summary>
        [DataMember]
        public double N { get; set; }

        /// <summary>
        /// Gets or sets the effects as qy.
        /// </summary>
        [DataMember]
        public double Qy { get; set; }

        /// <summary>
        /// Gets or sets the effects as qz.
        /// </summary>
        [DataMember]
        public double Qz { get; set; }

        /// <summary>
        /// Gets or sets the effects as mx.
        /// </summary>
        [DataMember]
        public double Mx { get; set; }

        /// <summary>
        /// Gets or sets the effects as my.
        /// </summary>
        [DataMember]
        public double My { get; set; }

        /// <summary>
        /// Gets or sets the effects as mz.
        /// </summary>
        [DataMember]
        public double Mz { get; set; }

        /// <summary>
        /// Gets or sets the absolute position.
        /// </summary>
        [DataMember]
        public double AbsPosition { get; set; }

        /// <summary>
        /// ForceIn has no default set here and falls back to the first value of the ForcesIn
        /// enumeration.
        /// </summary>
        [DataMember]
        public ForcesIn ForceIn { get; set; }
    }
}
