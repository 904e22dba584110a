namespace AnalysisModel
{
	/// <summary>A load case of the finite element model.</summary>
	public interface ISolverLoadCase
	{
		int Id { get; set; }

		string Name { get; set; }
	}
}
