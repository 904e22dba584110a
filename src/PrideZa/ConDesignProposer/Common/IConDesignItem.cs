namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// A connection design item offered by the design proposer.
	/// </summary>
	public interface IConDesignItem
	{
		string Name { get; }

		/// <summary>Name of the design code the item is made for.</summary>
		string DesignCode { get; }
	}
}
