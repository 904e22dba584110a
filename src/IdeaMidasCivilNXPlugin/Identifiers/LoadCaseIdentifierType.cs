namespace IdeaMidasCivilNXPlugin.Identifiers
{
	/// <summary>
	/// What a load identifier of the MIDAS model names: a load case, an envelope combination or a
	/// combination made of other combinations.
	/// </summary>
	public enum LoadCaseIdentifierType
	{
		LoadCase,
		EnvelopeCombination,
		CombinationInCombination,
	}
}
