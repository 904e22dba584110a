namespace SteelEN1993Check.EN1993_1_1
{
	/// <summary>
	/// Section properties used by the EN 1993-1-1 checks (the classifiers import it under an alias;
	/// none of its members is read here).
	/// </summary>
	public static class SectionProperties
	{
	}
}
