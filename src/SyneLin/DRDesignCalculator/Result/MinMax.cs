namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Which extreme a min-max value stands for; MinMax when one value is both.</summary>
	public enum MinMax
	{
		Min,
		Max,
		MinMax,
	}
}
