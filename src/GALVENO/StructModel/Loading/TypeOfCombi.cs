namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Limit state of a combination.
	/// </summary>
	public enum TypeOfCombi
	{
		ULS,
		SLS,
	}
}
