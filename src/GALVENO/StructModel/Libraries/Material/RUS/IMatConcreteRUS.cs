namespace GALVENO.StructModel.Libraries.Material.RUS
{
	/// <summary>
	/// Concrete to the Russian code (SNiP).
	/// </summary>
	public interface IMatConcreteRUS : IMatConcrete
	{
	}
}
