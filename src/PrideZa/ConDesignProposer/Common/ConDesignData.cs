namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// The design of a connection design item: the typology it is made for and its manufacture.
	/// </summary>
	public class ConDesignData
	{
		public ConTypology Typology { get; set; }

		public ConDesignManufacture Manufacture { get; set; }
	}
}
