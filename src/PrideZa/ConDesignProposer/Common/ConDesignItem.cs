namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// A connection design item as read from the design data (JSON).
	/// </summary>
	public class ConDesignItem : IConDesignItem
	{
		public string Name { get; set; }

		public string DesignCode { get; set; }
	}
}
