using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Stiffness of a connected member in one load component: the load, the resistance, the
	/// deformation and stiffness found, and for bending the limits of a rigid and a pinned joint and
	/// the classification.
	/// </summary>
	[DataContract]
	public class StiffnessChekData
	{
		/// <summary>
		/// Load component the stiffness is found for.
		/// </summary>
		public enum LoadComponent
		{
			Nx,
			Mx,
			My,
			Mz,
		}

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Component { get; set; }

		[DataMember]
		public LoadComponent ComponentId { get; set; }

		[DataMember]
		public string LoadCase { get; set; }

		/// <summary>
		/// Axial force.
		/// </summary>
		[DataMember]
		public double Nx { get; set; }

		/// <summary>
		/// Resistance of the joint in the component (force or moment).
		/// </summary>
		[DataMember]
		public double NMjrd { get; set; }

		/// <summary>
		/// Axial deformation.
		/// </summary>
		[DataMember]
		public double Dx { get; set; }

		/// <summary>
		/// Axial stiffness.
		/// </summary>
		[DataMember]
		public double Kx { get; set; }

		/// <summary>
		/// Bending moment.
		/// </summary>
		[DataMember]
		public double Myz { get; set; }

		/// <summary>
		/// Secant rotational stiffness.
		/// </summary>
		[DataMember]
		public double Kyz { get; set; }

		/// <summary>
		/// Rotation.
		/// </summary>
		[DataMember]
		public double Ryz { get; set; }

		/// <summary>
		/// Rotational capacity.
		/// </summary>
		[DataMember]
		public double RyzCapacity { get; set; }

		/// <summary>
		/// Initial rotational stiffness.
		/// </summary>
		[DataMember]
		public double Sjini { get; set; }

		/// <summary>
		/// Stiffness limit of a rigid joint.
		/// </summary>
		[DataMember]
		public double KyzLimitRigid { get; set; }

		/// <summary>
		/// Stiffness limit of a pinned joint.
		/// </summary>
		[DataMember]
		public double KyzLimitPinned { get; set; }

		/// <summary>
		/// Classification of the joint by its stiffness.
		/// </summary>
		[DataMember]
		public string KyzClassification { get; set; }

		/// <summary>
		/// Theoretical length of the member the limits are found for.
		/// </summary>
		[DataMember]
		public double TheoreticalLength { get; set; }
	}
}
