namespace GALVENO.HandlerBase
{
	/// <summary>Holds the default items of a controller; no member is called yet.</summary>
	public interface IDefaultItemContainer
	{
	}
}
