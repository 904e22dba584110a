namespace CI.ServiceTypes
{
	/// <summary>
	/// Physical type of a 1D element of a CBFEM analysis model; eNone: the element has none.
	/// </summary>
	public enum enPhisicalTypeCBFEM
	{
		eNone = 0,
	}
}
