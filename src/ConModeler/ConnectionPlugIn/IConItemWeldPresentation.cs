namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// How the welds of a connection's analysis model are shown in the 2D check pictures; handed on
	/// to the scene builders together with the check results.
	/// </summary>
	public interface IConItemWeldPresentation
	{
	}
}
