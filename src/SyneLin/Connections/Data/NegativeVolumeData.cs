namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;

    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Negative volume data
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class NegativeVolumeData : ConnectionCmdData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NegativeVolumeData"/> class.
        /// </summary>
        public NegativeVolumeData()
        {
            // Both nested records are created so a negative volume can be described either by a
            // member or by a plate without null checks.
            AddedMemberData = new AddedMemberData();
            GeneralPlateData = new GeneralPlateData();
            // The default added member is switched to a solid member after it is created,
            // overriding whatever AddedMemberData sets itself.
            AddedMemberData.AddedMemberType = AddedMemberType.SolidMember;
        }

        /// <summary>
        /// Gets or sets added member data
        /// </summary>
        [DataMember]
        public AddedMemberData AddedMemberData { get; set; }

        /// <summary>
        /// Gets or sets general plate data
        /// </summary>
        [DataMember]
        public GeneralPlateData GeneralPlateData { get; set; }

        /// <summary>
        /// Gets or sets the type of negative volume
        /// </summary>
        [DataMember]
        public NvolType NvolType { get; set; }
    }
}
