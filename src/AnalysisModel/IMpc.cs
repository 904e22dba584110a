namespace AnalysisModel
{
	public interface IMpc
	{
	}
}
