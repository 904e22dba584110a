namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Kinds of load cases.
	/// </summary>
	public enum LoadCaseType
	{
		Permanent,
		Variable,
		WeightsForConstruction,
		Static,
	}
}
