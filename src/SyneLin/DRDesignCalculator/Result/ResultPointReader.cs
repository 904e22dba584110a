namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Reader of the results at points of the model; callers name its result types.</summary>
	public class ResultPointReader
	{
		public enum ResultType
		{
			Displacements,
		}
	}
}
