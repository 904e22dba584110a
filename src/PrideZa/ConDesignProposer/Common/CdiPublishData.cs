namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Data of one connection prepared for publishing (CDI export).
	/// </summary>
	public class CdiPublishData
	{
	}
}
