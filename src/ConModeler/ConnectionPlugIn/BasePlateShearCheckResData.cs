/*
 * Stores the inputs, intermediate values and outcome of a base plate shear check for
 * serialization, on top of the shared check result members. Implementing both the check result
 * interface and the formulas context interface lets one instance go to code expecting either.
 * Apart from the computed ShearForceTransferMethod, every member is a plain data member, so the
 * class is filled by its producer and read back without any logic of its own.
 */
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContractAttribute()]
	public class BasePlateShearCheckResData : BaseCheckResData, IBasePlateShearCheckResData, IBasePlateShearFormulasContext
	{

		[DataMemberAttribute()]
		public double Vrdf { get; set; }
		[DataMemberAttribute()]
		public double Vrdx { get; set; }
		[DataMemberAttribute()]
		public double Vrdy { get; set; }
		[DataMemberAttribute()]
		public double Vx { get; set; }
		[DataMemberAttribute()]
		public double Vy { get; set; }
		[DataMemberAttribute()]
		public double V { get; set; }
		[DataMemberAttribute()]
		public double Vr { get; set; }
		[DataMemberAttribute()]
		public double Pbr { get; set; }
		[DataMemberAttribute()]
		public double Vcb { get; set; }
		[DataMemberAttribute()]
		public double FrictionCoefficient { get; set; }
		[DataMemberAttribute()]
		public string ShearIronCss { get; set; }
		[DataMemberAttribute()]
		public bool ShearIronApplied { get; set; }
		[DataMemberAttribute()]
		public double UnityCheck { get; set; }
		[DataMemberAttribute()]
		public double Avx { get; set; }
		[DataMemberAttribute()]
		public double Avy { get; set; }
		[DataMemberAttribute()]
		public double Fy { get; set; }
		[DataMemberAttribute()]
		public double Nsd { get; set; }
		/// <summary>
		/// Stored as an int so the serialized contract holds a plain number; the enum view is
		/// derived from it below.
		/// </summary>
		[DataMemberAttribute()]
		public int ShearForceTransfer { get; set; }
		/// <summary>
		/// Not a data member, so it is recomputed from ShearForceTransfer on every read and never
		/// serialized. The cast does not validate: 2 yields the enum value with underlying value 2,
		/// and an int with no named member still casts without error.
		/// </summary>
		public SyneLin.Connections.Data.ShearForceTransferMethods ShearForceTransferMethod => (SyneLin.Connections.Data.ShearForceTransferMethods)ShearForceTransfer;
		[DataMemberAttribute()]
		public double GammaM0 { get; set; }
		[DataMemberAttribute()]
		public bool Asd { get; set; }
		[DataMemberAttribute()]
		public double PhiOmega { get; set; }
		[DataMemberAttribute()]
		public double BearingResistance { get; set; }
		[DataMemberAttribute()]
		public int NumOfTensionedAnchors { get; set; }
		[DataMemberAttribute()]
		public double PhiBr { get; set; }
		[DataMemberAttribute()]
		public double Fc { get; set; }
		[DataMemberAttribute()]
		public double alphaV { get; set; }
		[DataMemberAttribute()]
		public double psiAlphaV { get; set; }
		[DataMemberAttribute()]
		public double AvcConeBreakoutArea { get; set; }
		[DataMemberAttribute()]
		public double UnityCheckConeBreakoutResistance { get; set; }
		[DataMemberAttribute()]
		public double UnityCheckBearingCapacity { get; set; }
		[DataMemberAttribute()]
		public double PhiC { get; set; }
		[DataMemberAttribute()]
		public double OmegaC { get; set; }
		[DataMemberAttribute()]
		public double PhiS { get; set; }
		[DataMemberAttribute()]
		public double ShearLugForce { get; set; }
		[DataMemberAttribute()]
		public double ShearLugForceComponent { get; set; }
		/// <summary>
		/// Unlike ShearForceTransfer, this enum is serialized directly as a data member.
		/// </summary>
		[DataMemberAttribute()]
		public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
		[DataMemberAttribute()]
		public double ShearLugProjectionArea { get; set; }
		[DataMemberAttribute()]
		public double CompForce { get; set; }
		[DataMemberAttribute()]
		public double Kc { get; set; }
		[DataMemberAttribute()]
		public double ConnectorTensileArea { get; set; }
		[DataMemberAttribute()]
		public double ConnectorFy { get; set; }
		[DataMemberAttribute()]
		public double Ny { get; set; }
		[DataMemberAttribute()]
		public double Pa { get; set; }
		[DataMemberAttribute()]
		public double A { get; set; }
		[DataMemberAttribute()]
		public double l { get; set; }
		[DataMemberAttribute()]
		public double b { get; set; }
		[DataMemberAttribute()]
		public double GammaC { get; set; }
		[DataMemberAttribute()]
		public double vFactor { get; set; }
		[DataMemberAttribute()]
		public double k1Factor { get; set; }
		[DataMemberAttribute()]
		public double SigmaRdmax { get; set; }
		#region Copy
		/// <summary>
		/// Copies through CopyPropertiesFrom, the same helper the base class uses, so inherited and
		/// shear-specific members travel in one call; ShearForceTransferMethod follows
		/// automatically from the copied int.
		/// </summary>
		public static void Copy(BasePlateShearCheckResData from, BasePlateShearCheckResData to)
		{
			to.CopyPropertiesFrom(from);
		}
		#endregion Copy
	}
}
