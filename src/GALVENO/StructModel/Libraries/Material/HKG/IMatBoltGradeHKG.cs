namespace GALVENO.StructModel.Libraries.Material.HKG
{
	/// <summary>Bolt grade by the Hong Kong code, with its proof strengths.</summary>
	public interface IMatBoltGradeHKG : IMatBoltGrade
	{
		/// <summary>Proof tension strength.</summary>
		double Pt { get; }

		/// <summary>Proof shear strength.</summary>
		double Ps { get; }

		/// <summary>Proof bearing strength.</summary>
		double Pbb { get; }
	}
}
