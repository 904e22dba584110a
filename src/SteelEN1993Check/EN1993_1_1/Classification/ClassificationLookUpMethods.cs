namespace SteelEN1993Check.EN1993_1_1.Classification
{
	/// <summary>
	/// Look-up of the classification limits of EN 1993-1-1, Table 5.2 (the classifiers import it
	/// under an alias; none of its members is read here).
	/// </summary>
	public static class ClassificationLookUpMethods
	{
	}
}
