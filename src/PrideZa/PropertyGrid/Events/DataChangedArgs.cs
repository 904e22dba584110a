namespace PrideZa.PropertyGrid.Events
{
	/// <summary>
	/// Sent by the grid after a value the user entered was written to the objects it shows.
	/// </summary>
	public class DataChangedArgs
	{
	}
}
