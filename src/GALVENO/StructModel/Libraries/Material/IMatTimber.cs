namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Timber.
	/// </summary>
	public interface IMatTimber : IMaterial
	{
	}
}
