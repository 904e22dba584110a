namespace NorriVio
{
	/// <summary>
	/// The start-up of the section check application that an RCS controller shows.
	/// </summary>
	public class Bootstrapper
	{
	}
}
