namespace AnalysisModel
{
	/// <summary>An RBE3 element the connection models build with their own properties.</summary>
	public interface IRbe3Advanced : IRbe3
	{
	}
}
