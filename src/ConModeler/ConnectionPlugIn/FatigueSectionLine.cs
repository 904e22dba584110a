namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A section line of a fatigue set.
	/// </summary>
	public class FatigueSectionLine
	{
	}
}
