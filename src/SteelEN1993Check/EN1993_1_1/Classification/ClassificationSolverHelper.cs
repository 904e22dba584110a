namespace SteelEN1993Check.EN1993_1_1.Classification
{
	/// <summary>
	/// Helpers of the classification of EN 1993-1-1 (the classifiers import it under an alias; none
	/// of its members is read here).
	/// </summary>
	public static class ClassificationSolverHelper
	{
	}
}
