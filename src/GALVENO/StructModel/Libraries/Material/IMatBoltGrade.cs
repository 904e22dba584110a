namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>Material of a bolt grade.</summary>
	public interface IMatBoltGrade : IMaterial
	{
		/// <summary>Ultimate tensile strength of the bolt.</summary>
		double fu { get; }

		/// <summary>Yield strength of the bolt.</summary>
		double fy { get; }
	}
}
