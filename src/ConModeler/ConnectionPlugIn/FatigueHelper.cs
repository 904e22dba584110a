namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Fatigue calculation state of a connection, kept with its fatigue calculation data.
	/// </summary>
	public class FatigueHelper
	{
	}
}
