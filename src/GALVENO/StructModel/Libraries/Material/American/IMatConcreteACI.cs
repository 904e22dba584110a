namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Concrete to ACI.
	/// </summary>
	public interface IMatConcreteACI : IMatConcrete
	{
	}
}
