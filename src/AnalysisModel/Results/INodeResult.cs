namespace AnalysisModel
{
	/// <summary>A result value at one node of a finite element.</summary>
	public interface INodeResult
	{
		double Value { get; }
	}
}
