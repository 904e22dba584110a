namespace GALVENO.StructModel.Libraries.Material.HKG
{
	/// <summary>
	/// Concrete to the Hong Kong code.
	/// </summary>
	public interface IMatConcreteHKG : IMatConcrete
	{
	}
}
