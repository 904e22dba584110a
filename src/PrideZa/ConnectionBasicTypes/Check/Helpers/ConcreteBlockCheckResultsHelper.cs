namespace PrideZa.ConnectionBasicTypes.Check.Helpers
{
	/// <summary>
	/// Tests on a concrete block result shared by the report of every code.
	/// </summary>
	public static class ConcreteBlockCheckResultsHelper
	{
		/// <summary>
		/// True when no part of the base plate bears on the block (the effective bearing area is zero),
		/// so the compression check of the block is not made.
		/// </summary>
		public static bool HasConcreteBlockZeroStressAreas(IConcreteBlockCheckResData ctx) => ctx.Aeff == 0.0;
	}
}
