namespace CI.Analysis
{
	/// <summary>How a load is distributed over the loaded component.</summary>
	public enum LoadDistribution
	{
		Uniform,
	}
}
