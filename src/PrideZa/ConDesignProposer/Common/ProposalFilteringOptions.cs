namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// The filter a proposer item is tested against.
	/// </summary>
	public class ProposalFilteringOptions
	{
	}
}
