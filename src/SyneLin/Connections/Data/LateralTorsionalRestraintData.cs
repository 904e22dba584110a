namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;
    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Lateral torsional restraint data
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class LateralTorsionalRestraintData : ConnectionPartDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LateralTorsionalRestraintData"/> class.
        /// </summary>
        public LateralTorsionalRestraintData()
        {
            // By default the restraint does not span the whole plate; instead it starts at X = 0
            // and is 0.5 long.
            FullPlateLength = false;
            RestraintXposition = 0.0;
            RestraintLength = 0.5;
            // With continuous restraint the discrete spacing of 0.1 is kept but is only relevant
            // when the type is changed to discrete.
            RestraintType = RestraintType.Continuous;
            DiscreteSpacing = 0.1;
            // Both restraints default to elastic with zero stiffness, so a default record gives no
            // stiffness until values are entered.
            TorsionalRestraintType = SupportTypeInDirrection.Elastic;
            TorsionalRestraintStiffness = 0.0;
            LateralRestraintType = SupportTypeInDirrection.Elastic;
            LateralRestraintStiffness = 0.0;
        }

        /// <summary>
        /// Gets or sets the restrained plate path
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IPlate")]
        public string SupportedPlate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a plate of full length
        /// </summary>
        [DataMember]
        public bool FullPlateLength { get; set; }

        /// <summary>
        /// Gets or sets the restrained plate X-position
        /// </summary>
        [DataMember]
        public double RestraintXposition { get; set; }

        /// <summary>
        /// Gets or sets the restrained plate length
        /// </summary>
        [DataMember]
        public double RestraintLength { get; set; }

        /// <summary>
        /// Gets or sets the restraint type
        /// </summary>
        [DataMember]
        public RestraintType RestraintType { get; set; }

        /// <summary>
        /// Gets or sets the spacing between discreet restraints along the plate
        /// </summary>
        [DataMember]
        public double DiscreteSpacing { get; set; }

        /// <summary>
        /// Gets or sets the type of restraint resisting rotation of beam
        /// </summary>
        [DataMember]
        public SupportTypeInDirrection TorsionalRestraintType { get; set; }

        /// <summary>
        /// Gets or sets the stiffness of elastic restraint resisting rotation of beam
        /// </summary>
        [DataMember]
        public double TorsionalRestraintStiffness { get; set; }

        /// <summary>
        /// Gets or sets the type of restraint resisting lateral movement of the beam
        /// </summary>
        [DataMember]
        public SupportTypeInDirrection LateralRestraintType { get; set; }

        /// <summary>
        /// Gets or sets the stiffness of elastic restraint resisting lateral movement of the beam
        /// </summary>
        [DataMember]
        public double LateralRestraintStiffness { get; set; }
    }
}
