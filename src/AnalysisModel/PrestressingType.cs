namespace AnalysisModel
{
	/// <summary>How a tendon is prestressed: before the concrete hardens, or after.</summary>
	public enum PrestressingType
	{
		Pretensioned = 1,
		Posttensioned = 2,
	}
}
