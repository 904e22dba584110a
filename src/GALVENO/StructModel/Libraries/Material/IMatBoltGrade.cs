namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>Material of a bolt grade.</summary>
	public interface IMatBoltGrade : IMaterial
	{
	}
}
