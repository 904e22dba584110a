namespace RcsModule
{
	/// <summary>
	/// Data cached from an earlier opening, handed back when the section check is shown again.
	/// </summary>
	public class RcsCacheData
	{
	}
}
