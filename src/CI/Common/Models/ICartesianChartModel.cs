namespace CI.Common.Models
{
	/// <summary>
	/// The data of a cartesian chart (stiffness and capacity diagrams of a connection), built by the
	/// report and drawn into a picture by a chart renderer.
	/// </summary>
	public interface ICartesianChartModel
	{
	}
}
