namespace SteelEN1993Check.EN1993_1_1
{
	/// <summary>
	/// Classification of steel cross-sections to EN 1993-1-1, 5.5: the class numbers a part or a
	/// section is given.
	/// </summary>
	public static class ClassificationSolver
	{
		public const int ClassOfCSS_Class1 = 1;

		public const int ClassOfCSS_Class3 = 3;

		public const int ClassOfCSS_Class4 = 4;
	}
}
