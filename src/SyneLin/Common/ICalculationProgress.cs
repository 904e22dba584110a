namespace SyneLin.Common
{
	/// <summary>
	/// Receives the progress of a long running calculation or report rendering.
	/// </summary>
	public interface ICalculationProgress
	{
	}
}
