namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Role of a result position of a 1D element: an ordinary position, or a summary over the element.</summary>
	public enum ResultRole
	{
		Normal,
		Summary,
	}
}
