namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// A named set of connection design items, read from the design data (JSON).
	/// </summary>
	public class ConDesignSet
	{
	}
}
