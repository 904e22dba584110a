namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// How a cross-section is made.
	/// </summary>
	public enum FabricationType
	{
		Rolled,
		Welded,
		ColdFormed,
		HollowFormedCold,
	}
}
