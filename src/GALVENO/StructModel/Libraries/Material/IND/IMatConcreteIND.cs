namespace GALVENO.StructModel.Libraries.Material.IND
{
	/// <summary>
	/// Concrete to the Indian standards (IS).
	/// </summary>
	public interface IMatConcreteIND : IMatConcrete
	{
	}
}
