namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Limit state a result class gathers its combinations for.
	/// </summary>
	public enum TypeResultsClass
	{
		ULS,
		ULS_fb_Design,
		SLS,
		SLS_Deform,
	}
}
