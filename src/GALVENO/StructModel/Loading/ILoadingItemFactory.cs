namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Creates the loading items of a structural model.
	/// </summary>
	public interface ILoadingItemFactory
	{
		ILoadOnLine CreateLoadOnLine();
	}
}
