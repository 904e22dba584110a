namespace PrideZa.Plugin
{
	/// <summary>
	/// A host program's BIM link as the suite's application drives it.
	/// </summary>
	public interface IApplicationBIM
	{
	}
}
