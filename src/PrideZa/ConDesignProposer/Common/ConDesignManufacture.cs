namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// How a design item's connection is manufactured: its connection template, Base64-encoded.
	/// </summary>
	public class ConDesignManufacture
	{
		public string Template { get; set; }

		public string GetTemplate() => Template;
	}
}
