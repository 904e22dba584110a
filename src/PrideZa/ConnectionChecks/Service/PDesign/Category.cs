using System.Runtime.Serialization;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Serialized by name, so renaming a member breaks stored data.
    /// </summary>
    [DataContract]
    public enum Category
    {
		/// <summary>
		/// Pin end plate connection with 3 options
		/// </summary>
		[EnumMember]
        EndPlatePin,

		/// <summary> 
		/// Semi-rigid end plate connection with 3 semi-rigid options 
		/// </summary>
        [EnumMember]
        EndPlateSemigrid,

		/// <summary>
		/// Rigid end plate connection with 1 option
		/// </summary>
        [EnumMember]
        EndPlateRigid,

		/// <summary>
		/// Pin gusset plate connection
		/// </summary>
        [EnumMember]
        GussetPlate,

		/// <summary>
		/// Pin splice connection
		/// </summary>
        [EnumMember]
        SplicePin,

		/// <summary>
		/// Rigid splice connection
		/// </summary>
        [EnumMember]
        SpliceRigid,

		/// <summary>
		/// Pin fin plate/shear tab connection
		/// </summary>
        [EnumMember]
        FinPlatePin,

		/// <summary>
		/// Rigid fin plate/shear tab connection
		/// </summary>
        [EnumMember]
        FinPlateRigid,

		/// <summary>
		/// Pin cleat connection
		/// </summary>
        [EnumMember]
        CleatPin,

		/// <summary>
		/// Rigid cleat connection
		/// </summary>
        [EnumMember]
        CleatRigid,

		/// <summary>
		/// Weld
		/// </summary>
		[EnumMember]
        Weld,

		/// <summary>
		/// Connecting plate
		/// </summary>
        [EnumMember]
        ConnectingPlate,

		/// <summary>
		/// External plate
		/// </summary>
        [EnumMember]
        PlateToPlate,

		/// <summary>
		/// Pin base plate connection
		/// </summary>
        [EnumMember]
        BasePlatePin,

		/// <summary>
		/// Rigid base plate connection
		/// </summary>
        [EnumMember]
        BasePlateRigid,
		
		/// <summary>
		/// Weld access hole and short eccentric beam connection according to Seismic Design standards
		/// </summary>
		[EnumMember]
		WeldAccessHoleAccSeismicDesign,		
		
		/// <summary>
		/// Weld access hole details according to AWS D1.1:2015
		/// </summary>
		[EnumMember]
		WeldAccessHoleAccAWS,
		
		/// <summary>
		/// Custom connection - does not perform any checks, used for additinal modifications in GUI if needed
		/// </summary>
		[EnumMember]
		MockUp
	}
}
