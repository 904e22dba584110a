namespace GALVENO.Results
{
	/// <summary>
	/// An extreme found in a result array: Index is its position in that array.
	/// </summary>
	public interface IExtremeItem
	{
		int Index { get; }
	}
}
