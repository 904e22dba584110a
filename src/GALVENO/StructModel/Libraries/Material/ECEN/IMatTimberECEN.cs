namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Timber to EN.
	/// </summary>
	public interface IMatTimberECEN : IMatTimber
	{
	}
}
