namespace GALVENO.StructModel.Libraries.Material.AUS
{
	/// <summary>
	/// Concrete to the Australian standards (AS).
	/// </summary>
	public interface IMatConcreteAUS : IMatConcrete
	{
	}
}
