namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Concrete.
	/// </summary>
	public interface IMatConcrete : IMaterial
	{
	}
}
